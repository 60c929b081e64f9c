/*
 * Holds the top level of the bagel selection list and reacts to it closing; it starts hidden with
 * a ready cancel command. CloseBagel records the clicked item and hides the list. When no item is
 * visible any more and none was clicked, OnIsAnyItemVisible runs the cancel command and then
 * forgets the clicked item. After a whole list update, ListUpdateCompleted decides whether the
 * first level is hidden and refreshes the derived FirstItem and RecreateOnPositionChange
 * properties.
 */
using System;
using System.Linq;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Managers;
using FenraNo.Base;
using FenraNo.Data;
using FenraNo.Diagnostics;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.Bagel
{
    public class SiCBagelManager : SiCSelectionListModel<SiCBagelItemModel, SiSBagelItemInfo>, SiCommonGUI.Controls.SelectionList.SiIMonolithicList
    {
        private const string IsFirstLevelHiddenPropertyName = "IsFirstLevelHidden";
        private const string FirstItemPropertyName = "FirstItem";
        private const string RecreateOnPositionChangeProperty = "RecreateOnPositionChange";
        private bool _isFirstLevelHidden = false;
        private static SiCBagelManager _instance = null; 
        private SiCBagelCommand _cancelCommand;
        private SiIItemObject _clickedItem;

        public bool IsFirstLevelHidden
        {
            get { return _isFirstLevelHidden; }
            private set
            {
                if (_isFirstLevelHidden != value)
                {
                    _isFirstLevelHidden = value;
                    OnPropertyChanged(IsFirstLevelHiddenPropertyName);
                }
            }
        }

        public SiCBagelItemModel FirstItem
        {
            get { return Items.FirstOrDefault(); }
        }

        public bool RecreateOnPositionChange
        {
            get { return Items.Any(item => item.RecreateOnPositionChange); }
        }

        /// <summary>
        /// Created lazily on first access and then reused; the constructor stays public, so other
        /// instances can also exist.
        /// </summary>
        public static SiCBagelManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new SiCBagelManager();
                return _instance;
            }
        }

        public SiCBagelManager()
            :base()
        {
            IsVisible = false;
            CancelCommand = new SiCBagelCommand(this,
                    new SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(SiEBagelItemType.eBagelItemCancel)));
        }

        public SiCBagelCommand CancelCommand
        {
            get { return _cancelCommand; }
            set
            {
                if (!ReferenceEquals(_cancelCommand, value))
                {
                    _cancelCommand = value;
                    OnPropertyChanged("CancelCommand");
                }
            }
        }

        protected override SiCBagelItemModel GetItemModel(SiSBagelItemInfo info)
        {
            // Single throws when no item, or more than one item, has the info's type.
            return Items.Single(i => i.BagelItemType == info.m_eBagelItemType);
        }

        protected override SiCBagelItemModel CreateItemModel(SiSBagelItemInfo info)
        {
            return new SiCBagelItemModel();
        }

        /// <summary>
        /// Storing the item before hiding tells the next OnIsAnyItemVisible that the close came
        /// from a click, so cancel is not sent. The notification lock is released whether or not
        /// the list was visible.
        /// </summary>
        internal void CloseBagel(SiIItemObject item)
        {
            if(IsVisible)
            {
                _clickedItem = item;
                IsVisible = false;
                SiCLogger.LogWithLoggerName(SiELogLevel.Trace, "Tools.Bagel", "Bagel closed with item selected");
            }
            CancelCommand.LockMessageNotification = false;
        }

        protected override void OnIsAnyItemVisible(EventArgs eventArgs)
        {
            base.OnIsAnyItemVisible(eventArgs);
            // Cancel runs only for a close without a click, once nothing is visible and the
            // command can execute; in the lab stack, message notification is locked first.
            if (_clickedItem == null && !IsAnyItemVisible && CancelCommand != null && CancelCommand.CanExecute(null))
            {
                if (SiCApplicationInformationManager.Instance.IsInLabStack == true)
                    CancelCommand.LockMessageNotification = true;
                CancelCommand.Execute(null);
            }
            _clickedItem = null;
        }

        #region SiIMonolithicList

        public void ListUpdateStarted()
        {
        }

        public void ListUpdateCompleted()
        {
            // Example: one top item with three children hides the first level so its children show
            // directly; two top items, or one without children, keep it shown.
            if (Items.Count == 1 && Items[0].Items.Count > 0)
            {
                IsFirstLevelHidden = true;
            }
            else
            {
                IsFirstLevelHidden = false;
                OnPropertyChanged(FirstItemPropertyName);
            }
            OnPropertyChanged(FirstItemPropertyName);
            OnPropertyChanged(RecreateOnPositionChangeProperty);
        }
        #endregion
    }
}
