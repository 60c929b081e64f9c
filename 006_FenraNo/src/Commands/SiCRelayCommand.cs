/*
 * Wraps an action and an optional predicate as an ICommand; CanExecute is true when no predicate
 * was given, and change notices come from WPF's CommandManager, not from this class.
 */
using System;
using System.Windows.Input;

namespace FenraNo.Commands
{
    /// <summary>
    /// A command that runs the action it is given, when its predicate (if any) allows it.
    /// </summary>
    public class SiCRelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public SiCRelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public SiCRelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers join CommandManager.RequerySuggested, so WPF asks CanExecute again on its
            // own requery passes, such as after input or focus changes.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
