using System;
using System.Windows;
using System.Windows.Input;

namespace FenraNo.Markup
{
    /// <summary>
    /// A command that belongs to a target object (and, if given, the target's property that holds
    /// it); subclasses decide from the parameter of type T whether and what it executes. Bound
    /// controls query it again whenever WPF suggests a requery.
    /// </summary>
    public abstract class SiCCommandExpression<T> : ICommand
    {
        protected SiCCommandExpression(object targetObject, DependencyProperty targetProperty)
        {
            TargetObject = targetObject;
            TargetProperty = targetProperty;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public object TargetObject { get; private set; }

        public DependencyProperty TargetProperty { get; private set; }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute((T)parameter);
        }

        void ICommand.Execute(object parameter)
        {
            Execute((T)parameter);
        }

        protected abstract bool CanExecute(T parameter);

        protected abstract void Execute(T parameter);
    }
}
