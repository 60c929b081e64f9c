using System;
using System.ComponentModel;
using BackDragonTools;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Configuration;
using SiCommonGUI.Content;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.PresentationLogic;
using SiCommonGUI.Views;
using SiCommonGUI.Views.Dialogs;
using FenraNo;
using FenraNo.Managers;
using SiCommonGUI.ViewModel.SelectionList;
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Commands.WorkflowMessage
{
    /// <summary>
    /// SiCWFMCommand<T>
    /// T is the type of the action object e.g. menuitem (or command itself)
    /// </summary>
    public class SiCWFMCommand<T> : SiCCommandBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Holds C# default(T) until an action is given.
        /// </summary>
        private T action;

        private Boolean hasValidAction;

        private SiEDisabledToolTip tooltip;

        private Boolean hasTooltip;

        private Boolean isVisible;

        #region Members

        /// <summary>
        /// The action or menuitem the command contains (for example the PMenuItem).
        /// </summary>
        public T Action
        {
            get
            {
                return this.action;
            }
            // Any assignment, including default(T) or null, marks the action valid; only the
            // constructors reset the flag afterwards.
            set
            {
                //Set Action T (e.g. PMenuItem or command) and flag as valid
                this.action = value;
                this.hasValidAction = true;
            }
        }

        /// <summary>
        /// The flag whether this command has a valid action or menuitem (for example the PMenuItem).
        ///
        /// NOTE: For every Command building process:
        /// -> The new content or state of the command is absolutely important considering it's validation boolean which has to be set to true for every new content.
        /// </summary>
        public Boolean HasValidAction
        {
            get
            {
                return this.hasValidAction;
            }
        }

        /// <summary>
        /// Disabled tootip for this command.
        /// If set -> the tooltip will be shown referring to the defined disabled reason.
        /// If not set but IsEnabled == false, the tooltip of the last workflow object which disabled this command will be shown.
        /// </summary>
        public SiEDisabledToolTip Tooltip { get { return tooltip; } set { tooltip = value; OnPropertyChanged("Tooltip"); OnPropertyChanged("HasTooltip"); } }

        /// <summary>
        /// True only for a tooltip other than None and DefaultOther; it is recomputed on every
        /// read, and the Tooltip setter raises its change notification.
        /// </summary>
        public bool HasTooltip { get { hasTooltip = false; if (Tooltip != SiEDisabledToolTip.None && Tooltip != SiEDisabledToolTip.DefaultOther) hasTooltip = true; return hasTooltip; } }

        public bool IsVisible { get { return isVisible; } set { isVisible = value; OnPropertyChanged("IsVisible"); ; } }

        /// <summary>
        /// Writes the RoutedUICommand Text and notifies both Text and DisplayText, so bindings to
        /// either name refresh.
        /// </summary>
        public string DisplayText { get { return base.Text; } set { this.Text = value; OnPropertyChanged("Text"); OnPropertyChanged("DisplayText"); } }

        #endregion Members

        #region Constructors

        public SiCWFMCommand(String text, String name, Type ownerType)
            : base(text, name, ownerType)
        {
            // action and flag for valid one to default
            this.Action = default(T);
            // Must follow the Action assignment, whose setter sets the flag to true; swapping the
            // lines leaves a command without an action marked valid.
            this.hasValidAction = false;

            isVisible = true;
        }

        public SiCWFMCommand(String text, String name, Type ownerType, Boolean enabled, Boolean active)
            : base(text, name, ownerType, enabled, active)
        {
            // action and flag for valid one to default
            this.Action = default(T);
            // Reset after the setter, as in the first constructor.
            this.hasValidAction = false;

            isVisible = true;
        }

        public SiCWFMCommand(String text, String name, Type ownerType, Boolean enabled, Boolean active, T action)
            : base(text, name, ownerType, enabled, active)
        {
            this.Action = action;
            this.hasValidAction = true;

            isVisible = true;
        }

        public SiCWFMCommand(String text, String name, Type ownerType, Boolean enabled, Boolean active, T action, SiEDisabledToolTip tooltip)
            : base(text, name, ownerType, enabled, active)
        {
            this.Action = action;
            this.hasValidAction = true;

            isVisible = true;

            // Set through the property so HasTooltip is notified too; inside the constructor no
            // handler can be attached yet, so the events reach no one.
            this.Tooltip = tooltip;
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Null until an action is set; once one is set it is returned even if that action is
        /// itself null.
        /// </summary>
        public override object GetActionObject()
        {
            if (this.HasValidAction)
            {
                return this.action;
            }
            return null;
        }

        #region Property changed

        /// <summary>
        /// Signals the view that the property has changed on the model
        /// this is done so the view is notified of all changes related to operational state (resume etc)
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A null property name tells WPF bindings that all properties changed.
        /// </summary>
        protected void OnAllPropertyChanged()
        {
            OnPropertyChanged(SiCWFMCommand<T>.PropertyChangedEventArgsForAll);
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // The local copy keeps the null check and the call on the same delegate even if the
            // last subscriber leaves in between.
            PropertyChangedEventHandler propertyChangedHandler = PropertyChanged;
            if (propertyChangedHandler != null)
            {
                propertyChangedHandler(this, args);
            }
        }

        protected void OnPropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler propertyChangedHandler = PropertyChanged;
            if (propertyChangedHandler != null)
            {
                propertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Shared by every command of the same closed type T; it holds no per-call state.
        /// </summary>
        protected static readonly PropertyChangedEventArgs PropertyChangedEventArgsForAll = new PropertyChangedEventArgs(null);

        #endregion Property changed

        #endregion Methods
    }
}
