/*
 * Wraps one bagel entry as a WPF ICommand. CanExecute follows the entry's IsEnabled. Execute posts
 * the stored message object through SiCAPIMessageManager and then asks SiCBagelManager to close
 * the bagel for that entry. Changing MsgAction raises CanExecuteChanged.
 */
namespace SiCommonGUI.Controls.Bagel {
    using System;
    using System.Windows.Input;

    using VelleVan;

    using FenraNo.Data;

    public class SiCBagelCommand : ICommand {

        /// <summary>
        /// When true, Execute skips posting the message but still closes the bagel;
        /// SiCBagelManager.CloseBagel sets it back to false on the cancel command.
        /// </summary>
        public bool LockMessageNotification {
            get; set;
        }

        public SiCBagelCommand(SiIItemObject item, Object msgAction) {
            this._item = item;
            MsgAction = msgAction;
        }

        private object _msgAction;
        public object MsgAction {
            get {
                return this._msgAction;
            }
            set {
                if (this._msgAction == value) {
                    return;
                }
                this._msgAction = value;
                OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Internal so that the item model can raise it when its IsEnabled changes.
        /// </summary>
        internal void OnCanExecuteChanged() {
            if (CanExecuteChanged != null) {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        private SiIItemObject _item;

        public bool CanExecute(object parameter) {
            return _item != null && _item.IsEnabled;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter) {
            // With no message set, Execute does nothing at all, and the bagel is not closed
            // either.
            if (this._msgAction != null) {
                if (!LockMessageNotification) {
                    SiCAPIMessageManager.Instance.Post(this._msgAction);
                }
                SiCBagelManager.Instance.CloseBagel(_item);
            }
        }
    }

}
