/*
 * Base view model for one side-panel list entry, wrapping an adapter that holds the entry's data.
 * It exposes layout flags that the panel sets to control separators, grouping and height, and
 * forwards lifecycle calls (Update, Cleanup, list update start and completion, selection changes)
 * to the adapter. SendResponse builds a selection-list message from the adapter's key and lets the
 * adapter fill in selection status and range data before the message is sent. The constructor
 * subscribes to the adapter's IsCheckedChanged event and Cleanup unsubscribes, turning each
 * checked-state change into OnSelectionStateChanged followed by SelectedItemsChanged. Items sort
 * by their adapters, with missing adapters ordered first.
 */
using System;
using System.Collections.Generic;
using VelleVan.Consts;
using VelleVan.Interface;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Managers;
using FenraNo;
using System.Linq;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    /// <summary>
    /// dient als Wrapper für die aus dem Core kommenden GUI-Listenelement Informationen
    /// Hielt bislang nur Daten. Mittlerweile aber einige Aktionen, die sicherstellen sollen, dass Kind-Elemente
    /// selektiert werde. ABER unter Umständen ist es anders gewollt. Viele der Infos sind bereits in der
    /// Adapter-Klasse enthalten. Hätte sie einfach reingeschoben wollen. Ginge aber nicht, weil es Infos gibt,
    /// die keine separate Repräsentation im Front-End haben. Repräsentationen stehen wohl für Listenelemente.
    /// Ist das Interface der Backendinfo.
    /// </summary>
    public abstract class SiCSidePanelItemViewModel
        : SiCViewModelBase, IComparable, IComparable<SiCSidePanelItemViewModel>
    {
        /// <summary>
        /// Assigned only in the constructor and may be null; every member except SendResponse
        /// checks it before use.
        /// </summary>
        private SiIListItemInfoAdapterViewModel _itemInfoAdapter;

        #region observable Properties

        public SiIListItemInfoAdapterViewModel Adapter
        {
            get
            {
                return _itemInfoAdapter;
            }
        }

        /// <summary>
        /// Derived item types override these defaults: a vertical margin and a count of one item.
        /// </summary>
        public virtual bool NeedsVerticalMargin => true;

        public virtual int ItemCount => 1;

        /// <summary>
        /// Plain setter with no change notification, unlike the SetField-backed flags below.
        /// </summary>
        public virtual bool IsHorizontalGroup
        {
            get
            {
                return _isHorizontalGroup;
            }
            set
            {
                _isHorizontalGroup = value;
            }
        }

        private bool _isCollapsed;
        private bool _isCompactView;
        private bool _isHorizontalGroup;
        private bool _IsFirstVisibleItemInSidePanel;
        private bool _isLastVisibleItemInSidePanel;
        private bool _previousItemInSidePanelIsSelected;
        private bool _isSeparatorHidden;
        private SiEHeightCategory _heightCategory;
        private bool _isSingleItem;
        private bool _parentIsHorizontalGroup;
        private bool _parentHasSubContent;
        private bool _isInTopLevel;
        /// <summary>
        /// Both group-separation flags start as true until the panel sets them.
        /// </summary>
        private bool _isSeparatedFromTopGroup = true;
        private bool _isSeparatedFromBottomGroup = true;
        private bool _IsFirstItemInGroup;
        private bool _IsLastItemInGroup;

        /// <summary>
        /// Legt fest, ob es ein sichtbares Element oberhalb dieses Elements in der Side-Panel-Auflistung gibt (z.B. ob oben ein Trenner gezeichnet werden
        /// soll).
        /// </summary>
        public bool IsFirstVisibleItemInSidePanel
        {
            get
            {
                return _IsFirstVisibleItemInSidePanel;
            }
            set
            {
                SetField(ref _IsFirstVisibleItemInSidePanel, value, nameof(IsFirstVisibleItemInSidePanel));
            }
        }

        /// <summary>
        /// Legt fest, ob es ein sichtbares Element unterhalb dieses Elements in der Side-Panel-Auflistung gibt (z.B. ob unten ein Trenner gezeichnet werden
        /// soll).
        /// </summary>
        public bool IsLastVisibleItemInSidePanel
        {
            get
            {
                return _isLastVisibleItemInSidePanel;
            }
            set
            {
                SetField(ref _isLastVisibleItemInSidePanel, value, nameof(IsLastVisibleItemInSidePanel));
            }
        }

        public bool IsSingleItem
        {
            get
            {
                return _isSingleItem;
            }
            set
            {
                SetField(ref _isSingleItem, value, nameof(IsSingleItem));
            }
        }

        public bool PreviousItemInSidePanelIsSelected
        {
            get
            {
                return _previousItemInSidePanelIsSelected;
            }
            set
            {
                SetField(ref _previousItemInSidePanelIsSelected, value, nameof(PreviousItemInSidePanelIsSelected));
            }
        }

        public bool ParentIsHorizontalGroup
        {
            get
            {
                return _parentIsHorizontalGroup;
            }
            set
            {
                SetField(ref _parentIsHorizontalGroup, value, nameof(ParentIsHorizontalGroup));
            }
        }

        public bool ParentHasSubContent
        {
            get
            {
                return _parentHasSubContent;
            }
            set
            {
                SetField(ref _parentHasSubContent, value, nameof(ParentHasSubContent));
            }
        }

        public bool IsInTopLevel
        {
            get
            {
                return _isInTopLevel;
            }
            set
            {
                SetField(ref _isInTopLevel, value, nameof(IsInTopLevel));
            }
        }

        public bool IsFirstItemInGroup
        {
            get
            {
                return _IsFirstItemInGroup;
            }
            set
            {
                SetField(ref _IsFirstItemInGroup, value, nameof(IsFirstItemInGroup));
            }
        }

        public bool IsLastItemInGroup
        {
            get
            {
                return _IsLastItemInGroup;
            }
            set
            {
                SetField(ref _IsLastItemInGroup, value, nameof(IsLastItemInGroup));
            }
        }
        
        /// <summary>
        /// Legt fest, ob Sub-Level-Elemente im Side-Panel eingeklappt sind.
        /// </summary>
        public bool IsCollapsed
        {
            get
            {
                return _isCollapsed;
            }
            set
            {
                // The hook runs only when SetField reports a real change, so assigning the current
                // value does not call OnIsCollapsedChanged.
                var valueHasChanged = SetField(ref _isCollapsed, value, nameof(IsCollapsed));
                if (valueHasChanged)
                {
                    OnIsCollapsedChanged();
                }
            }
        }

        /// <summary>
        /// Special information: If true KYA and REM button
        /// are not displayed
        /// 
        /// Only valid for ItemList which contains the
        /// minimized info items
        /// </summary>
        public bool IsCompactView
        {
            get
            {
                return _isCompactView;
            }
            set
            {
                // Same rule as IsCollapsed: OnIsCompactViewChanged runs only on an actual change.
                var valueHasChanged = SetField(ref _isCompactView, value, nameof(IsCompactView));
                if (valueHasChanged)
                {
                    OnIsCompactViewChanged();
                }
            }
        }
        

        public bool IsSeparatorHidden
        {
            get
            {
                return _isSeparatorHidden;
            }
            set
            {
                // OnIsSeparatorHiddenChanged runs only when the value actually changes.
                var valueHasChanged = SetField(ref _isSeparatorHidden, value, nameof(IsSeparatorHidden));
                if (valueHasChanged)
                {
                    OnIsSeparatorHiddenChanged();
                }
            }
        }

        public bool IsSeparatedFromTopGroup
        {
            get
            {
                return _isSeparatedFromTopGroup;
            }
            set
            {
                var valueHasChanged = SetField(ref _isSeparatedFromTopGroup, value, nameof(IsSeparatedFromTopGroup));
            }
        }

        public bool IsSeparatedFromBottomGroup
        {
            get
            {
                return _isSeparatedFromBottomGroup;
            }
            set
            {
                var valueHasChanged = SetField(ref _isSeparatedFromBottomGroup, value, nameof(IsSeparatedFromBottomGroup));
            }
        }

        public virtual SiCSidePanelItemViewModel GroupSelectionItem
        {
            // By default an item represents itself for group selection; derived types can return
            // another item.
            get { return this; }
        }

        /// <summary>
        /// Read-Only Property, generiert den Shortcut des InfoItems.
        /// Falls keine Shortcut dann wird ein null übergeben.
        /// </summary>
        public FenraNo.SiCKeyGesture Shortcut
        {
            get
            {
                // Looked up again on every read. The result is null when there is no adapter, no
                // shortcut identifier, or no gesture returned by the shortcut manager.
                SiCKeyGesture gesture = null;

                if (Adapter != null && Adapter.ShortcutIdentifier != null)
                {
                    gesture = SiCShortcutManager.Instance.GetGestureForKey(Adapter.ShortcutIdentifier);
                }

                return gesture;
            }
        }

        /// <summary>
        /// Wird benutzt, um die Parent-ViewModel-Klassen (z.B. SiCSidePanelViewModel) darüber zu informieren,
        /// dass sich eine Selektion in den Sub-Elementen geändert hat.
        /// Liefert Enumerable mit selektierten Elementen aus Sub-ItemList. Ist nur bei AccessControlInfos relevant.
        /// </summary>
        public virtual IEnumerable<SiCSidePanelItemViewModel> SelectedItems
        {
            get
            {
                // Lazy iterator that checks the state when enumerated, not when the property is
                // read. It yields this item only when IsChecked is true; null and false both give
                // an empty sequence.
                if (Adapter != null && Adapter.IsChecked.HasValue && Adapter.IsChecked.Value)
                {
                    yield return this;
                }
            }
        }

        public virtual SiEHeightCategory HeightCategory
        {
            get { return _heightCategory; }
            set { SetField(ref _heightCategory, value, nameof(HeightCategory)); }
        }



        #endregion observable Properties

        #region Events

        public event EventHandler SelectedItemsChanged;

        protected virtual void OnSelectedItemsChanged()
        {
            // Copying the delegate into a local first keeps the null check and the invocation on
            // the same list, even if a handler unsubscribes in between.
            var handler = SelectedItemsChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        #region Constructor

        protected SiCSidePanelItemViewModel(SiIListItemInfoAdapterViewModel itemInfoAdapter)
        {
            _itemInfoAdapter = itemInfoAdapter;
            // This subscription is removed only in Cleanup, so Cleanup must be called to detach
            // this item from the adapter.
            RegisterForCheckedChangedEvent();
        }
        
        #endregion Constructor

        #region public methods

        public virtual bool DoesInfoMatch(VelleVan.Consts.SiSListItemInfoBase info)
        {
            // Returns false for null info, a missing adapter or item info, and for horizontal
            // groups, whatever the adapter would report.
            if (info == null || Adapter == null || Adapter.ItemInfo == null || this is SiCHorizontalGroupViewModel)
                return false;

            var result = Adapter.DoesInfoMatch(info);
            return result;
        }

        public virtual void Update(VelleVan.Consts.SiSListItemInfoBase updateInfo)
        {
            if (Adapter != null)
                Adapter.Update(updateInfo);
        }

        public virtual void Cleanup()
        {
            if (Adapter != null)
            {
                // Unsubscribes before cleaning up the adapter, so no checked-state change raised
                // during Adapter.Cleanup reaches this item.
                UnregisterFromCheckedChangedEvent();
                Adapter.Cleanup();
            }
        }

        public virtual void HandleSelectionWithinSidePanelChanged(IEnumerable<SiCSidePanelItemViewModel> selectedItems)
        {
            if (Adapter != null)
                Adapter.HandleSelectionWithinSidePanelChanged(selectedItems);
        }

        /// <summary>
        /// Requires a non-null Adapter. The message key copies the adapter's target, kind and ID,
        /// then its target kind is set to the adapter's SelectionTargetKind as an int. The click
        /// type is set only for clicks; non-click sends keep the message's default. For a click
        /// with no explicit status, the status comes from DetermineNewSelectionStatusAfterClick:
        /// for example, a toggle that is currently checked gets false.
        /// </summary>
        public virtual void SendResponse(bool isClicked, VelleVan.Consts.SiSRangeInfo rangeInfo, bool? newSelectionStatus = null)
        {
            VelleVan.Consts.SiSMessageWFASelectionListData selectionListData = new VelleVan.Consts.SiSMessageWFASelectionListData();
            selectionListData.selectionListKey = new VelleVan.Consts.SiCSelectionListKey(Adapter.SelectionListKey.GetTarget(),
                                                                                            Adapter.SelectionListKey.GetTargetKind(),
                                                                                            Adapter.SelectionListKey.GetTargetID());
            selectionListData.selectionListKey.SetTargettKindInt((int)Adapter.SelectionTargetKind);

            if (isClicked)
            {
                selectionListData.selectionClickType = SiESelectionClickType.eSingleClicked;
            }

            if (isClicked && newSelectionStatus == null)
            {
                newSelectionStatus = DetermineNewSelectionStatusAfterClick();
            }

            Adapter.FillResponseData(selectionListData, newSelectionStatus, rangeInfo);
            SiCSelectionListManager.Instance.Send(selectionListData);
        }

        protected virtual bool? DetermineNewSelectionStatusAfterClick()
        {
            // By default a click always requests the selected state; toggle buttons override this
            // to flip it.
            return true;
        }

        protected virtual void OnIsCollapsedChanged()
        {
        }

        protected virtual void OnIsCompactViewChanged()
        {
        }

        protected virtual void OnIsSeparatorHiddenChanged()
        {
        }

        public virtual void ListUpdateStarted()
        { 
            if (Adapter != null)
                Adapter.ListUpdateStarted();
        }

        public virtual void ListUpdateCompleted()
        {
            if (Adapter != null)
                Adapter.ListUpdateCompleted();
        }



        #region Event-Hanging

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
            // The state hook runs before SelectedItemsChanged, so a derived type's state is
            // updated before the event's listeners run.
            OnSelectionStateChanged();
            OnSelectedItemsChanged();
        }

        protected virtual void OnSelectionStateChanged()
        {
        }

        #endregion

        #endregion public methods

        #region Analysis
        #region CompareTo

        public int CompareTo(SiCSidePanelItemViewModel other)
        {
            const int greater = 1;
            const int less = -1;
            const int equal = 0;

            int result;

            // Ordering rules: a null other makes this item greater, two missing adapters are
            // equal, and a missing adapter sorts first. For example, an item without an adapter
            // compared with one that has an adapter returns -1. Only when both adapters exist is
            // the comparison passed to DoCompareTo.
            if (other == null)
                result = greater;
            else if (other.Adapter == null && Adapter == null)
                result = equal;
            else if (Adapter == null)
                result = less;
            else if (other.Adapter == null)
                result = greater;
            else
                result = DoCompareTo(other);

            return result;
        }

        protected virtual int DoCompareTo(SiCSidePanelItemViewModel other)
        {
            return Adapter.CompareTo(other.Adapter);
        }

        int IComparable.CompareTo(object obj)
        {
            // Any object that is not a side-panel item becomes null here and so compares as less
            // than this item, giving 1.
            return CompareTo(obj as SiCSidePanelItemViewModel);
        }

        #endregion CompareTo

        #endregion Analysis
    }
}
