/*
 * Base view model for side panel items, wrapping an adapter that holds the item's info. The
 * adapter is given once to the constructor, and update, cleanup, selection-change and list-update
 * calls are forwarded to it when it is present. The constructor subscribes to the adapter's
 * IsCheckedChanged and re-raises it as SelectedItemsChanged, and Cleanup removes that
 * subscription. SendResponse builds a selection-list message, lets the adapter fill it and sends
 * it through SiCSelectionListManager, using a virtual hook to choose the new selection status
 * after a click. Layout flags set from outside raise change notifications through SetField, and
 * items sort by their adapters.
 */
using System;
using System.Collections.Generic;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using FenraNo;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public abstract class SiCSidePanelItemViewModel : SiCViewModelBase, IComparable, IComparable<SiCSidePanelItemViewModel>
    {
        /// <summary>
        /// Assigned only in the constructor and possibly null; most members check it before use.
        /// </summary>
        private SiIListItemInfoAdapterViewModel _itemInfoAdapter;
        private bool _isCollapsed;
        private bool _isCompactView;
        private SiEHeightCategory _heightCategory;
        #region SiCViewModelBase

        public SiIListItemInfoAdapterViewModel Adapter
        {
            get { return _itemInfoAdapter; }
        }
        #endregion

        public virtual bool NeedsVerticalMargin
        {
            get { return true; }
        }

        /// <summary>
        /// Reports one item; derived classes may override to report more.
        /// </summary>
        public virtual int ItemCount
        {
            get { return 1; }
        }

        #region IsFirstVisibleItemInSidePanel
        private bool _IsFirstVisibleItemInSidePanel;
        public bool IsFirstVisibleItemInSidePanel
        {
            get { return _IsFirstVisibleItemInSidePanel; }
            set
            {
                SetField(ref _IsFirstVisibleItemInSidePanel, value, "IsFirstVisibleItemInSidePanel");
            }
        }
        #endregion

        #region PreviousItemInSidePanelIsSelected
        private bool _previousItemInSidePanelIsSelected;
        public bool PreviousItemInSidePanelIsSelected
        {
            get { return _previousItemInSidePanelIsSelected; }
            set
            {
                SetField(ref _previousItemInSidePanelIsSelected, value, "PreviousItemInSidePanelIsSelected");
            }
        }
        #endregion

        #region IsSeparatorHidden
        private bool _isSeparatorHidden;

        public bool IsSeparatorHidden
        {
            get { return _isSeparatorHidden; }
            set
            {
                // SetField's result is true only when the value actually changed, so the hook does
                // not run when the same value is set again; IsCollapsed and IsCompactView follow
                // the same rule.
                bool isNewValue = SetField(ref _isSeparatorHidden, value, "IsSeparatorHidden");
                if (isNewValue)
                {
                    OnIsSeparatorHiddenChanged();
                }
            }
        }
        #endregion

        #region ParentHasSubContent
        private bool _parentHasSubContent;
        public bool ParentHasSubContent 
        {
            get { return _parentHasSubContent; }
            set
            {
                SetField(ref _parentHasSubContent, value, "ParentHasSubContent");
            }
        }
        #endregion

        #region IsInTopLevel
        private bool _isInTopLevel;
        public bool IsInTopLevel
        {
            get
            {
                return _isInTopLevel;
            }
            set
            {
                SetField(ref _isInTopLevel, value, "IsInTopLevel");
            }
        }
        #endregion

        #region IsFirstItemInGroup
        private bool _IsFirstItemInGroup;
        public bool IsFirstItemInGroup 
        {
            get { return _IsFirstItemInGroup; }
            set
            {
                SetField(ref _IsFirstItemInGroup, value, "IsFirstItemInGroup");
            }
        }
        #endregion

        #region IsLastItemInGroup
        private bool _IsLastItemInGroup;
        public bool IsLastItemInGroup 
        {
            get { return _IsLastItemInGroup; }
            set
            {
                SetField(ref _IsLastItemInGroup, value, "IsLastItemInGroup");
            }
        }
        #endregion

        #region IsCollapsed
        public bool IsCollapsed
        {
            get { return _isCollapsed; }
            set
            {
                bool isNewValue = SetField(ref _isCollapsed, value, "IsCollapsed");
                if (isNewValue)
                {
                    OnIsCollapsedChanged();
                }
            }
        }
        #endregion

        #region IsCompactView
        public bool IsCompactView
        {
            get { return _isCompactView; }
            set
            {
                bool isNewValue = SetField(ref _isCompactView, value, "IsCompactView");
                if (isNewValue)
                {
                    OnIsCompactViewChanged();
                }
            }
        }
        #endregion

        /// <summary>
        /// Raised each time the adapter's IsCheckedChanged fires, as long as this item is
        /// subscribed.
        /// </summary>
        public event EventHandler SelectedItemsChanged;

        /// <summary>
        /// The item that represents this one in group selection: itself unless overridden.
        /// </summary>
        public virtual SiCSidePanelItemViewModel GroupSelectionItem
        {
            get { return this; }
        }

        /// <summary>
        /// Looked up from the shortcut manager on every read, with no caching; null when there is
        /// no adapter or no shortcut identifier.
        /// </summary>
        public SiCKeyGesture Shortcut
        {
            get
            {
                SiCKeyGesture result = null;
                if (Adapter != null && Adapter.ShortcutIdentifier != null)
                {
                    result = SiCShortcutManager.Instance.GetGestureForKey(Adapter.ShortcutIdentifier);
                }
                return result;
            }
        }

        /// <summary>
        /// Deferred iterator: IsChecked is read at enumeration time, and null (indeterminate)
        /// counts as unchecked, so it yields this item or nothing.
        /// </summary>
        public virtual IEnumerable<SiCSidePanelItemViewModel> SelectedItems
        {
            get
            { 
                if ((Adapter != null) && (Adapter.IsChecked ?? false))
                {
                    yield return this;
                }
            }
        }

        public virtual SiEHeightCategory HeightCategory
        {
            get { return _heightCategory; }
            set
            {
                SetField(ref _heightCategory, value, "HeightCategory");
            }
        }

        protected virtual void OnSelectedItemsChanged()
        {
            // Copying to a local means a handler removed between the null check and the call
            // cannot cause a null invocation.
            var handler = SelectedItemsChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the adapter here, so every instance must get Cleanup to detach; otherwise
        /// the adapter's event keeps a reference to this item.
        /// </summary>
        protected SiCSidePanelItemViewModel(SiIListItemInfoAdapterViewModel itemInfoAdapter)
        {
            _itemInfoAdapter = itemInfoAdapter;

            RegisterForCheckedChangedEvent();
        }

        public virtual bool DoesInfoMatch(SiSListItemInfoBase info)
        {
            // A missing argument, adapter or adapter item info counts as no match rather than an
            // error.
            if (info == null || Adapter == null || Adapter.ItemInfo == null)
            {
                return false;
            }

            bool result = Adapter.DoesInfoMatch(info);

            return result;
        }

        public virtual void Update(SiSListItemInfoBase updateInfo)
        {
            if (Adapter != null)
            {
                Adapter.Update(updateInfo);
            }
        }

        public virtual void Cleanup()
        {
            if (Adapter != null)
            {
                // Unsubscribing before the adapter cleans up means any IsCheckedChanged the
                // adapter raises during cleanup no longer reaches this item.
                UnregisterFromCheckedChangedEvent();

                Adapter.Cleanup();
            }
        }

        public virtual void HandleSelectionWithinSidePanelChanged(IEnumerable<SiCSidePanelItemViewModel> selectedItems)
        {
            if (Adapter != null)
            {
                Adapter.HandleSelectionWithinSidePanelChanged(selectedItems);
            }
        }

        /// <summary>
        /// Builds the message from a copy of the adapter's selection list key. Clicks get a
        /// mouse-button-up type and, if the caller gave no status, the status from
        /// DetermineNewSelectionStatusAfterClick. Non-click sends such as slider values keep
        /// whatever status was passed, null by default. The adapter fills in the remaining data
        /// before the manager sends it.
        /// </summary>
        public virtual void SendResponse(bool isClicked, SiSRangeInfo rangeInfo, bool? newSelectionStatus = null)
        {
            SiSMessageWFASelectionListData MessageData = new SiSMessageWFASelectionListData();
            // A new key is built from the adapter key's parts, so setting the target kind on the
            // next line changes only this message's key.
            MessageData.selectionListKey = new SiCSelectionListKey(Adapter.SelectionListKey.GetTarget(), Adapter.SelectionListKey.GetTargetKind(), Adapter.SelectionListKey.GetTargetID());
            MessageData.selectionListKey.SetTargettKindInt((int)Adapter.SelectionTargetKind);

            if (isClicked)
            {
                MessageData.selectionClickType = SiESelectionClickType.eMouseButtonUp;
            }

            if (isClicked && !newSelectionStatus.HasValue)
            {
                newSelectionStatus = DetermineNewSelectionStatusAfterClick();
            }

            Adapter.FillResponseData(MessageData, newSelectionStatus, rangeInfo);
            SiCSelectionListManager.Instance.Send(MessageData);
        }


        /// <summary>
        /// Default click result is "selected"; the toggle button inverts the checked state, and the
        /// radio button returns true again.
        /// </summary>
        protected virtual bool? DetermineNewSelectionStatusAfterClick()
        {
            return true;
        }

        /// <summary>
        /// Empty hooks run only after the matching property really changes; derived classes
        /// override them to react.
        /// </summary>
        protected virtual void OnIsCollapsedChanged()
        {
        }

        protected virtual void OnIsCompactViewChanged()
        {
        }

        protected virtual void OnIsSeparatorHiddenChanged()
        {
        }

        /// <summary>
        /// Forwarded to the adapter to mark the start of a list update; ListUpdateCompleted marks
        /// its end.
        /// </summary>
        public virtual void ListUpdateStarted()
        {
            if (Adapter != null)
            {
                Adapter.ListUpdateStarted();
            }
        }

        public virtual void ListUpdateCompleted()
        {
            if (Adapter != null)
            {
                Adapter.ListUpdateCompleted();
            }
        }


        private void RegisterForCheckedChangedEvent()
        {
            if (Adapter != null)
            {
                Adapter.IsCheckedChanged += HandleIsCheckedChanged;
            }
        }

        private void UnregisterFromCheckedChangedEvent()
        {
            if (Adapter != null)
            {
                Adapter.IsCheckedChanged -= HandleIsCheckedChanged;
            }
        }

        private void HandleIsCheckedChanged(object sender, EventArgs e)
        {
            OnSelectedItemsChanged();
        }

        #region IComparable

        #region IComparable<SiCSidePanelItemViewModel>
        /// <summary>
        /// Ordering rules: a null other puts this item after it (1). Two items without adapters are
        /// equal. An item without an adapter sorts before one with an adapter (-1 for this, 1 for
        /// the other). Only when both adapters exist does DoCompareTo decide.
        /// </summary>
        public int CompareTo(SiCSidePanelItemViewModel other)
        {
            int highSortPriority = 1;
            int lowSortPriority = -1;
            int equalSortPriority = 0;

            int rc = equalSortPriority;
            if (other == null)
            {
                rc = highSortPriority;
            }
            else if ((other.Adapter == null) && (Adapter == null))
            {
                rc = equalSortPriority;
            }
            else if (Adapter == null)
            {
                rc = lowSortPriority;
            }
            else if (other.Adapter == null)
            {
                rc = highSortPriority;
            }
            else
            {
                rc = DoCompareTo(other);
            }

            return rc;
        }

        /// <summary>
        /// Called only when both adapters are non-null, so overrides need no null checks on them.
        /// </summary>
        protected virtual int DoCompareTo(SiCSidePanelItemViewModel other)
        {
            return Adapter.CompareTo(other.Adapter);
        }
        #endregion

        #region IComparable
        int IComparable.CompareTo(object obj)
        {
            // An object that is not a side panel item becomes null through 'as', so this item
            // compares greater than it.
            return CompareTo(obj as SiCSidePanelItemViewModel);
        }
        #endregion
        #endregion
    }
}
