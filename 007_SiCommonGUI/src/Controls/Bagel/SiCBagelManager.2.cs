/*
 * Acts as the root model of the bagel menu and is reached through a lazily created Instance. It
 * builds on the generic selection-list model and maps each info to its item model by bagel type.
 * It records which item closed the bagel, so that a hide with no clicked item runs CancelCommand
 * instead. After each list update it decides whether the first level is hidden.
 */
namespace SiCommonGUI.Controls.Bagel {
    using System.Linq;

    using VelleVan;
    using VelleVan.Consts;

    using SiCommonGUI.Controls.SelectionList;

    using FenraNo.Base;
    using FenraNo.Data;
    using FenraNo.Diagnostics;

    public class SiCBagelManager : SiCSelectionListModel<SiCBagelItemModel, VelleVan.Consts.SiSBagelItemInfo>, SiIMonolithicList {

        #region Properties

        /// <summary>
        /// Set only in ListUpdateCompleted.
        /// </summary>
        private const string IsFirstLevelHiddenPropertyName = "IsFirstLevelHidden";
        private bool _isFirstLevelHidden;
        public bool IsFirstLevelHidden {
            get {
                return this._isFirstLevelHidden;
            }
            private set {
                if (this._isFirstLevelHidden != value) {
                    this._isFirstLevelHidden = value;
                    OnPropertyChanged(IsFirstLevelHiddenPropertyName);
                }
            }
        }

        private const string FirstItemPropertyName = "FirstItem";
        public SiCBagelItemModel FirstItem {
            get {
                // Computed from Items on each read, so changes must be announced explicitly;
                // ListUpdateCompleted does so.
                return Items.FirstOrDefault();
            }
        }
        #endregion

        public static SiCBagelManager Instance {
            get {
                if (_instance == null) {
                    _instance = new SiCBagelManager();
                }
                return _instance;
            }
        }

        public SiCBagelManager() {
            IsVisible = false;
            // The cancel command's item is the manager itself, so CanExecute follows the manager's
            // IsEnabled.
            CancelCommand = new SiCBagelCommand(this, new VelleVan.SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.CANCEL)));
        }

        #region Commands

        private static SiCBagelManager _instance;

        private SiCBagelCommand _cancelCommand;
        public SiCBagelCommand CancelCommand {
            get {
                return this._cancelCommand;
            }
            set {
                if (this._cancelCommand != value) {
                    this._cancelCommand = value;
                    OnPropertyChanged("CancelCommand");
                }
            }
        }
        #endregion

        protected override SiCBagelItemModel GetItemModel(SiSBagelItemInfo info) {
            // Single throws when no item, or more than one, has the requested type.
            return Items.Single(i => i.BagelItemType == info.m_eBagelItemType);
        }

        protected override SiCBagelItemModel CreateItemModel(SiSBagelItemInfo info) {
            return new SiCBagelItemModel();
        }

        private SiIItemObject _clickedItem;
        /// <summary>
        /// The item is recorded before IsVisible is cleared, so OnIsAnyItemVisible can tell a click
        /// from a plain hide. The cancel command's notification lock is released on every call,
        /// even when the bagel was already hidden.
        /// </summary>
        internal void CloseBagel(SiIItemObject item) {
            if (IsVisible) {
                _clickedItem = item;
                IsVisible = false;
                SiCLogger.LogWithLoggerName(SiELogLevel.Info, "Tools.Bagel", "Bagel closed with item selected", "SiCBagelManager.CloseBagel");
            }
            CancelCommand.LockMessageNotification = false;
        }

        #region Events

        protected override void OnIsAnyItemVisible(System.EventArgs eventArgs) {
            base.OnIsAnyItemVisible(eventArgs);
            // Only a hide with no recorded click and no visible item counts as a cancel.
            if (_clickedItem == null && !IsAnyItemVisible) {
                //Visibility is changed and all children element are invisible
                if (CancelCommand != null && CancelCommand.CanExecute(null)) {
                    CancelCommand.Execute(null);
                }
            }
            // Cleared every time, so a later hide without a click is treated as a cancel.
            _clickedItem = null;
        }

        #endregion

        public void ListUpdateStarted() {
        }

        public void ListUpdateCompleted() {
            // Example: a single top entry with three children hides the first level, so those
            // children show directly. Two top entries, or one without children, keep it shown.
            if (Items.Count == 1 && Items[0].Items.Count > 0) {
                IsFirstLevelHidden = true;
            } else {
                IsFirstLevelHidden = false;
                OnPropertyChanged(FirstItemPropertyName);
            }
            OnPropertyChanged(FirstItemPropertyName);
        }
    }

}
