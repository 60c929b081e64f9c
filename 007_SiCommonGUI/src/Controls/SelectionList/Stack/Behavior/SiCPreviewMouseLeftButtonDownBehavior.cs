using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace SiCommonGUI.Controls.SelectionList.Stack.Behavior
{
    /// <summary>
    /// Defines the <see cref="SiCPreviewMouseLeftButtonDownBehavior" />
    /// </summary>
    class SiCPreviewMouseLeftButtonDownBehavior : TriggerAction<DependencyObject>
    {
        /// <summary>
        /// Defines the CommandProperty
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command",
          typeof(ICommand), typeof(SiCPreviewMouseLeftButtonDownBehavior));

        /// <summary>
        /// Defines the CommandParameterProperty
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter",
           typeof(object), typeof(SiCPreviewMouseLeftButtonDownBehavior));

        /// <summary>
        /// Gets or sets the Command
        /// </summary>
        public ICommand Command
        {
            // Dependency properties let Command and CommandParameter be set by binding in XAML.
            get { return (ICommand)GetValue(CommandProperty); }
            set { this.SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the CommandParameter
        /// </summary>
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { this.SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// Define too raise event.
        /// </summary>
        /// <param name="parameter">The <see cref="object"/></param>
        protected override void Invoke(object parameter)
        {
        }

        #region behavior

        /// <summary>
        /// Defines the handler
        /// </summary>
        MouseButtonEventHandler handler;

        /// <summary>
        /// Defines the OnAttached
        /// </summary>
        protected override void OnAttached()
        {
            // Subscription happens only for FrameworkElement targets; any other DependencyObject
            // gets no handler and the command never runs.
            base.OnAttached();
            if (AssociatedObject is FrameworkElement)
            {
                // The handler is registered with handledEventsToo set to true, so the command
                // still runs when a child control has already marked the preview event handled.
                this.handler += PreviewMouseLeftButtonDownBehavior_PreviewMouseLeftButtonDown;
                (AssociatedObject as FrameworkElement).AddHandler(FrameworkElement.PreviewMouseLeftButtonDownEvent, handler, true);
            }
        }

        /// <summary>
        /// Defines the OnDetaching
        /// </summary>
        protected override void OnDetaching()
        {
            // Removal uses the same stored delegate that was added in OnAttached, which is what
            // lets RemoveHandler find and drop it.
            base.OnDetaching();
            if (AssociatedObject is FrameworkElement)
            {
                (AssociatedObject as FrameworkElement).RemoveHandler(FrameworkElement.PreviewMouseLeftButtonDownEvent, handler);
            }
        }

        /// <summary>
        /// Must have a sender parameter 
        /// </summary>
        /// <param name="sender">send the parameter </param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/></param>
        private void PreviewMouseLeftButtonDownBehavior_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // With no Command bound, a press does nothing; the event is never marked handled, so
            // routing continues either way.
            if (this.Command != null)
            {
                // A RoutedCommand is checked and executed against the clicked element as its
                // target, so command bindings are looked up from that element upward.
                if (this.Command is RoutedCommand)
                {
                    var command = this.Command as RoutedCommand;
                    // If sender is not an IInputElement the target passes as null.
                    if (command.CanExecute(this.CommandParameter, sender as IInputElement))
                        command.Execute(this.CommandParameter, sender as IInputElement);
                }
                else if (this.Command.CanExecute(this.CommandParameter))
                    this.Command.Execute(this.CommandParameter);
            }
        }

        #endregion
    }
}
