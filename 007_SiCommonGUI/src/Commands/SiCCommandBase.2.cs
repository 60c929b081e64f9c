using System;
using System.Windows.Input;

namespace SiCommonGUI.Commands
{
    /// <summary>
    /// CommandBase is the defined class and declared definition for all used RoutedUICommands within all viewmodels in all WPF projects/modules used within a product application.
    ///
    /// The RoutedUICommands are mostly declared within the viewmodelscope (result yet not achieved for all commands).
    /// Using them and make them enabled within the viewmodel leads to a "magically context dependent" declared, initiated and registered command (CommandBinding)
    /// <see cref="http://msdn.microsoft.com/en-us/library/system.windows.input.commandmanager.registerclasscommandbinding.aspx" >RegisterClassCommandBinding(Type, CommandBinding)</see>
    /// </summary>
    public abstract class SiCCommandBase : RoutedUICommand
    {
        #region Members

        private bool enabled;
        private bool active;

        #endregion Members

        #region Constructors

        /// <summary>
        /// New commands start enabled and not active.
        /// </summary>
        public SiCCommandBase(String text, String name, Type ownerType)
            : base(text, name, ownerType)
        {
            // Default values for the created command
            this.enabled = true;
            this.active = false;
        }

        public SiCCommandBase(String text, String name, Type ownerType, Boolean enabled, Boolean active)
            : base(text, name, ownerType)
        {
            this.enabled = enabled;
            this.active = active;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Setting this does not disable bound controls directly; it only asks WPF to query
        /// CanExecute again, which happens asynchronously, so bindings see the new value only
        /// through a CanExecute handler that reads it.
        /// </summary>
        public Boolean Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                var oldEnabled = this.enabled;

                // Do never set the same value twice to avoid infinity loops by explicit or implicit recursive callback
                if (oldEnabled != value)
                {
                    this.enabled = value;

                    //This method regenerates the CanExecute status and refiltrates all registered commandbindings within the whole WPF application
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        /// <summary>
        /// Same change-only rule and re-query as Enabled.
        /// </summary>
        public Boolean Active
        {
            get
            {
                return this.active;
            }
            set
            {
                var oldActive = this.active;

                // Do never set the same value twice to avoid infinity loops by explicit or implicit recursive callback
                if (oldActive != value)
                {
                    this.active = value;

                    //This method regenerates the CanExecute status and refiltrates all registered commandbindings within the whole WPF application
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Base commands carry no action object; SiCWFMCommand overrides this to return its action.
        /// </summary>
        public virtual Object GetActionObject()
        {
            return null;
        }

        #endregion Methods
    }
}
