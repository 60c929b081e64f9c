using System;
using System.ComponentModel;

namespace SiCommonGUI.Commands.WorkflowMessage
{
    /// <summary>
    /// Extension of the base SiCCommmand that supports custom actions by extending the ActionObject property
    /// </summary>
    public class SiCWFMCommand<T> : SiCCommandBase, INotifyPropertyChanged
    {
        /// <summary>
        /// The command action object. This could be a workflow action for instance
        /// </summary>
        private T action;

        /// <summary>
        /// Indicator if this action has a valid action type
        /// </summary>
        private bool hasValidAction;

        /// <summary>
        /// Reason of why this command is disabled
        /// </summary>
        private VelleVan.Consts.SiEDisabledToolTip tooltip;

        /// <summary>
        /// Indicator if a tooltip reason is set
        /// </summary>
        private bool hasTooltip;

        /// <summary>
        /// Indicator if the command is visible in different views
        /// </summary>
        private bool isVisible;

        /// <summary>
        /// Gets or sets the command action object
        /// </summary>
        public T Action
        {
            // Returns default(T) until an action is assigned, so check HasValidAction before using
            // it.
            get
            {
                return this.action;
            }
            set
            {
                // Any assignment marks the action as valid, even default(T) or null.
                this.action = value;
                this.hasValidAction = true;
            }
        }

        /// <summary>
        /// Indicator if the SiCCommand has a valid action object
        /// </summary>
        public bool HasValidAction
        {
            get
            {
                return this.hasValidAction;
            }
        }

        /// <summary>
        /// Gets or sets the reason of why this command is disabled
        /// </summary>
        public VelleVan.Consts.SiEDisabledToolTip Tooltip
        {
            get
            {
                return this.tooltip;
            }
            set
            {
                this.tooltip = value;
                this.OnPropertyChanged("Tooltip");
                // HasTooltip is derived from Tooltip, so bindings on it must be told as well.
                this.OnPropertyChanged("HasTooltip");
            }
        }

        /// <summary>
        /// Indicator if the tool tip for the specified command is set
        /// </summary>
        public bool HasTooltip
        {
            get
            {
                // Recomputed on every read, so it always follows the current Tooltip value.
                this.hasTooltip = false;
                // Both eNotDisabled and eInvalid mean there is no disabled reason to show.
                if ((this.Tooltip != VelleVan.Consts.SiEDisabledToolTip.eNotDisabled) && 
                    (this.Tooltip != VelleVan.Consts.SiEDisabledToolTip.eInvalid))
                {
                    this.hasTooltip = true;
                }
                return this.hasTooltip;
            }
        }

        /// <summary>
        /// Gets or sets the indicator if the command is visible in different views
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return isVisible;
            }
            set
            {
                // No equality check, so the event is raised even when the value is unchanged.
                isVisible = value;
                this.OnPropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Sets the command text or additional text
        /// </summary>
        /// <remarks>This is necessary to provide a dynamic DisplayName with a custom text setter and event OnPropertyChanged</remarks>
        public string DisplayText
        {
            get
            {
                return this.Text;
            }
            set
            {
                // DisplayText only wraps the base Text, so both names are raised so that bindings
                // on either refresh.
                this.Text = value;
                this.OnPropertyChanged("Text");
                this.OnPropertyChanged("DisplayText");
            }
        }

        /// <summary>
        /// Instantiates a new command object (visible, without action)
        /// </summary>
        public SiCWFMCommand(string text, string name, Type ownerType)
            : base(text, name, ownerType)
        {
            // The Action setter sets hasValidAction to true, so the reset on the next line must
            // come after it.
            this.Action = default(T);
            this.hasValidAction = false;
            // New commands start visible.
            this.isVisible = true;
        }

        /// <summary>
        /// Instantiates a new command object
        /// </summary>
        public SiCWFMCommand(string text, string name, Type ownerType, bool enabled, bool active)
            : base(text, name, ownerType, enabled, active)
        {
            this.Action = default(T);
            this.hasValidAction = false;
            this.isVisible = true;
        }

        /// <summary>
        /// Instantiates a new command object
        /// </summary>
        public SiCWFMCommand(string text, string name, Type ownerType, bool enabled, bool active, T action)
            : base(text, name, ownerType, enabled, active)
        {
            this.Action = action;
            this.hasValidAction = true;
            this.isVisible = true;
        }

        /// <summary>
        /// Instantiates a new command object
        /// </summary>
        public SiCWFMCommand(string text, string name, Type ownerType, bool enabled, bool active, T action, VelleVan.Consts.SiEDisabledToolTip tooltip)
            : base(text, name, ownerType, enabled, active)
        {
            this.Action = action;
            this.hasValidAction = true;
            this.isVisible = true;
            // Raises PropertyChanged, but nothing can be subscribed yet during construction.
            this.Tooltip = tooltip;
        }

        /// <summary>
        /// Gets the action of the command
        /// </summary>
        public override object GetActionObject()
        {
            // Returns null, not default(T), so a value-type T with no assigned action is not
            // reported as a real action.
            if (this.HasValidAction)
            {
                return this.action;
            }
            return null;
        }

        #region INotifyPropertyChanged Member

        /// <summary>
        /// Defines a notification event 
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// helper method that triggers the PropertyChanged event for all properties
        /// </summary>
        protected void OnAllPropertyChanged()
        {
            // A null property name tells WPF bindings that every property has changed.
            this.OnPropertyChanged(PropertyChangedEventArgsForAll);
        }

        /// <summary>
        /// helper method that triggers the PropertyChanged event
        /// </summary>
        /// <param name="args">PropertyChangedEventArgs of the property that has changed</param>
        protected void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // The event is null when no handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, args);
            }
        }

        /// <summary>
        /// helper method that triggers the PropertyChanged event
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// PropertyChangedEventArgs for all properties
        /// </summary>
        protected static readonly PropertyChangedEventArgs PropertyChangedEventArgsForAll = new PropertyChangedEventArgs(null);

        #endregion
    }
}
