using System;
using System.Windows.Input;

namespace FenraNo.Commands
{
    /// <summary>
    /// A command that runs the action it is given.
    /// </summary>
    public class SiCRelayCommand : ICommand
    {
        private readonly Action<object> _execute;

        public SiCRelayCommand(Action<object> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
