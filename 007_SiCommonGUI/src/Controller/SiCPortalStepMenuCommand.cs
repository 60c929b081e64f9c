using System;
using System.Threading.Tasks;
using System.Windows.Input;

using SiCommonPortalInterface;

namespace SiCommonGUI.Controller
{
    public class SiCPortalStepMenuCommand : ICommand
    {
        #region ICommand implementation

        /// <summary>
        /// Raised alike for both flags, so listeners must requery both.
        /// </summary>
        public event EventHandler CanExecuteChanged = null;

        public bool CanExecute(Object parameter)
        {
            // Comparison is ordinal and case-sensitive, so only exactly "Ok" or "Cancel" select a
            // flag; null, other text or non-string parameters fall through to true.
            if ("Ok".Equals(parameter))
            {
                return okEnabled;
            }
            if ("Cancel".Equals(parameter))
            {
                //
                // Ja abbrechen ist falls wahr dann immer möglich.
                //
                return cancelEnabled;
            }
            //
            // Was soll das für ein Kommando sein, wenn es keines der beiden ist?
            //
            return true; 
        }

        public event Action<SiCommonPortalInterface.SiEPortalStepMenuItemFunction> ExecuteCommand;

        /// <summary>
        /// Raised on Execute with Type and IsSelectable; the returned task is not awaited.
        /// </summary>
        public event Func<SiCommonPortalInterface.SiEPortalStepMenuItemFunction, bool?, Task> ExecuteAsyncCommand;

        public void Execute(Object parameter)
        {
            if (this.ExecuteCommand != null)
            {
                // The parameter is ignored and CanExecute is not rechecked; listeners always
                // receive Type.
                this.ExecuteCommand(this.Type);
            }
            this.ExecuteAsyncCommand?.Invoke(this.Type, this.IsSelectable);
        }

        #endregion


        #region Public members for Binding

        public SiCommonPortalInterface.SiEPortalStepMenuItemFunction Type
        {
            get;
            set;
        }

        /// <summary>
        /// Whether executing the command selects its step menu item; null selects it without
        /// clearing the others.
        /// </summary>
        public bool? IsSelectable
        {
            get;
            set;
        }

        //
        // Komplexe Handhabung wegen des Refresh der Seite und damit Anzeigen der Menuitems.
        //

        private bool okEnabled = false;
        public bool OkEnabled
        {
            get
            {
                return this.okEnabled;
            }
            set
            {
                // Returning on an unchanged value keeps CanExecuteChanged from firing on repeated
                // sets, so bound controls requery only on a real change.
                if (this.okEnabled == value)
                {
                    return;
                }
                this.okEnabled = value;
                // Das is nötig, um Änderungen am CanExecute abzuholen...
                if (this.CanExecuteChanged != null)
                {
                    this.CanExecuteChanged(this, EventArgs.Empty);
                }
            }
        }

        private bool cancelEnabled = false;
        public bool CancelEnabled
        {
            get
            {
                return this.cancelEnabled;
            }
            set
            {
                if (this.cancelEnabled == value)
                {
                    return;
                }
                this.cancelEnabled = value;
                //
                //Hier auch für Cancel, ansonsten "disabled".
                //
                if (this.CanExecuteChanged != null)
                {
                    this.CanExecuteChanged(this, EventArgs.Empty);
                }
            }
        }

        #endregion
    }
}
