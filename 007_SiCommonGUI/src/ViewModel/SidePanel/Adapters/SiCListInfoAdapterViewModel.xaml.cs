/*
 * Turns a list description message into a side-panel view model that owns a collection of child
 * item view models, keeps them in step with incremental New, Update and Delete messages, and
 * exposes a filtered view for binding. Update first applies the list's own fields, then passes
 * each item array through ProcessUpdateItems, which finds existing children with DoesInfoMatch.
 * ListUpdateStarted and ListUpdateCompleted bracket a batch. While the batch runs, selection
 * changes coming from bindings send no response. After the batch, the selection is recomputed at
 * background priority from the first visible checked child. Icon, IsChecked and SelectedItem are
 * all derived from the visible children.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCListInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSListInfo>, SiIItemsProvider
    {
        /// <summary>
        /// The owning collection: _filteredItems and _itemsView both wrap it, so children must be
        /// added and removed here for either to see them.
        /// </summary>
        private ObservableCollection<SiCSidePanelItemViewModel> _items;
        /// <summary>
        /// A deferred LINQ query, not a copy: each enumeration re-reads _items and each child's
        /// current Adapter.IsVisible.
        /// </summary>
        private IEnumerable<SiCSidePanelItemViewModel> _filteredItems;
        private ListCollectionView _itemsView;
        private SiCSidePanelItemViewModel _selectedItem;

        /// <summary>
        /// Set in ListUpdateStarted and cleared only inside the callback dispatched by
        /// ListUpdateCompleted. While it is true, the SelectedItem setter stores the value but does
        /// not call SendResponse, so selection changes made during a batch are not sent back.
        /// </summary>
        private bool _isUpdateRunning;

        private SiCItemInfoViewModel<SiSItemInfoBase> _addButtonVM;

        public static readonly DependencyProperty HintProperty = DependencyProperty.Register(nameof(Hint), typeof(string),
            typeof(SiCListInfoAdapterViewModel), new FrameworkPropertyMetadata(string.Empty));

        public SiCListInfoAdapterViewModel(SiSListInfo itemInfo) : base(itemInfo)
        {
            // The id is what GetIdentifier returns, so a list without one, or with a placeholder,
            // could never be matched by later updates.
            if (string.IsNullOrEmpty(itemInfo.m_sId) || SiSStringTemplates.IsIgnore(itemInfo.m_sId))
                throw new InvalidOperationException(
                    "An ID must be specified for every SiSListInfo! Otherwise updates cannot be processed.");

            _items = new ObservableCollection<SiCSidePanelItemViewModel>();
            _itemsView = new ListCollectionView(_items);

            Func<SiCSidePanelItemViewModel, bool> filter = item => item.Adapter.IsVisible;
            _filteredItems = _items.Where(filter);

            // The view gets the same visibility predicate as _filteredItems, together with the
            // property path that the predicate reads.
            SiCSidePanelHelper.InitializeCollectionView(_itemsView, filter, new[] { "Adapter.IsVisible" });
        }

        public override bool? IsChecked => _selectedItem != null;

        public override ImageSource Icon
        {
            get
            {
                // A radio-button list shown as a header group deliberately has no icon.
                if (IsHeaderGroup && ItemInfo.m_eType == SiEListType.RadioButton)
                    return null;

                // Groups the visible children by icon and returns the icon used by the most
                // children. For icons A, B, A the groups are A(2) and B(1), so A is returned. For
                // a tie such as A, B, the stable OrderBy keeps first-appearance order, so Last
                // returns B. With no visible children, the dummy resource is returned.
                IEnumerable<IGrouping<ImageSource, SiCSidePanelItemViewModel>> groupedItems =
                    from item in _filteredItems
                    group item by item.Adapter.Icon;

                return groupedItems.Any()
                    ? groupedItems.OrderBy(group => group.Count()).Last().Key
                    : SiCSidePanelHelper.GetApplicationImageResource("IDI_DummyIcon32");
            }
        }

        public override string AutomationId => "List_" + ItemInfo.m_sId;

        public ICollectionView ItemsView => _itemsView;

        public object SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Anything that is not a side-panel item view model, including null, clears the
                // selection through the `as` cast.
                SetField(ref _selectedItem, value as SiCSidePanelItemViewModel);
                // A response is sent only for a non-null selection made outside a batch.
                if (_selectedItem != null && !_isUpdateRunning)
                    _selectedItem.SendResponse(true, null, true);
            }
        }

        /// <summary>
        /// A missing flag counts as not hidden.
        /// </summary>
        public override bool IsSeparatorHidden => ItemInfo.m_tsIsSeparatorHidden == true;

        /// <summary>
        /// A missing flag counts as separated; only an explicit false removes the separation. The
        /// same rule applies to the bottom group.
        /// </summary>
        public override bool IsSeparatedFromTopGroup =>
            !ItemInfo.m_tsIsSeparatedFromTopGroup.HasValue || ItemInfo.m_tsIsSeparatedFromTopGroup.Value;

        public override bool IsSeparatedFromBottomGroup =>
            !ItemInfo.m_tsIsSeparatedFromBottomGroup.HasValue || ItemInfo.m_tsIsSeparatedFromBottomGroup.Value;

        /// <summary>
        /// Collapses when the base class asks for it or when the currently selected child's adapter
        /// asks for it.
        /// </summary>
        public override bool GroupCollapsedToSelection =>
            base.GroupCollapsedToSelection || _selectedItem != null && _selectedItem.Adapter.GroupCollapsedToSelection;

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Titel der Liste")]
        public string Hint
        {
            get => (string) GetValue(HintProperty);
            set => SetValue(HintProperty, value);
        }
        public override string Header => SiCSidePanelHelper.GetApplicationStringResource("IDS_SidePanel_{0}_Header", ItemInfo.m_sHeader);

        public SiCItemInfoViewModel<SiSItemInfoBase> AddButtonVM
        {
            get => _addButtonVM;
            private set
            {
                _addButtonVM = value;
                OnPropertyChanged(nameof(AddButtonVM));
            }
        }

        protected override object GetIdentifier(SiSListInfo info) => info.m_sId;

        /// <summary>
        /// RadioButton lists and any unlisted type fall back to a combo box without a header; only
        /// the Combobox type shows its header.
        /// </summary>
        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            switch (ItemInfo.m_eType)
            {
                case SiEListType.SegmentedControl:
                    return new SiCSegmentedControlViewModel(this, this);

                case SiEListType.Combobox:
                    return new SiCComboBoxViewModel(this, this) {ShowHeader = true};

                case SiEListType.List:
                    return new SiCListViewModel(this, this);

                case SiEListType.RadioButton:
                default:
                    return new SiCComboBoxViewModel(this, this);
            }
        }

        /// <summary>
        /// The base update runs first. Each item array is then processed in this fixed order, so
        /// children from earlier arrays are added to _items before children from later ones.
        /// </summary>
        public override void Update(SiSListInfo updateInfo)
        {
            base.Update(updateInfo);

            ProcessUpdateItems(updateInfo.m_aToolAidItems);
            ProcessUpdateItems(updateInfo.m_aToolAidAdminItems);
            ProcessUpdateItems(updateInfo.m_aSidePanelItems);
            ProcessUpdateItems(updateInfo.m_aScanbodyTypes);
            ProcessUpdateItems(updateInfo.m_aTiBaseCompanies);
            ProcessUpdateItems(updateInfo.m_aTiBases);
            ProcessUpdateItems(updateInfo.m_aTiScans);
            ProcessUpdateItems(updateInfo.m_aBlocks);
            ProcessUpdateItems(updateInfo.m_aDevices);
            ProcessUpdateItems(updateInfo.m_aMaterials);
            ProcessUpdateItems(updateInfo.m_aMaterialCompanies);
            ProcessUpdateItems(updateInfo.m_aMaterialClasses);
            ProcessUpdateItems(updateInfo.m_aPortalLabProfiles);
            ProcessUpdateItems(updateInfo.m_aMillStackExport);
            ProcessUpdateItems(updateInfo.m_aScanObjects);
            ProcessUpdateItems(updateInfo.m_aBlockShadeColor);

            // A placeholder title keeps the previous hint.
            if (!SiSStringTemplates.IsIgnore(updateInfo.m_sTitle))
                Hint = updateInfo.m_sTitle;

            // A blank or placeholder header leaves the stored header unchanged, and no change
            // notification is raised.
            if (!string.IsNullOrWhiteSpace(updateInfo.m_sHeader) && !SiSStringTemplates.IsIgnore(updateInfo.m_sHeader))
            {
                ItemInfo.m_sHeader = updateInfo.m_sHeader;
                OnPropertyChanged(nameof(Header));
            }

            if (updateInfo.m_addButton != null)
            {
                // New creates the add-button view model and immediately applies the same info to
                // it. Update expects an add button that an earlier New created. Delete removes it.
                switch (updateInfo.m_addButton.eMsgAction)
                {
                    case SiEMessageAction.New:
                        AddButtonVM = new SiCItemInfoViewModel<SiSItemInfoBase>(updateInfo.m_addButton);
                        AddButtonVM.Update(updateInfo.m_addButton);
                        break;
                    case SiEMessageAction.Update:
                        AddButtonVM.Update(updateInfo.m_addButton);
                        break;
                    case SiEMessageAction.Delete:
                        AddButtonVM = null;
                        break;
                }
            }

            // Only values that are present overwrite the stored flags, so an update without them
            // keeps the previous separation.
            if (updateInfo.m_tsIsSeparatedFromTopGroup.HasValue)
            {
                ItemInfo.m_tsIsSeparatedFromTopGroup = updateInfo.m_tsIsSeparatedFromTopGroup;
                OnPropertyChanged(nameof(IsSeparatedFromTopGroup));
            }

            if (updateInfo.m_tsIsSeparatedFromBottomGroup.HasValue)
            {
                ItemInfo.m_tsIsSeparatedFromBottomGroup = updateInfo.m_tsIsSeparatedFromBottomGroup;
                OnPropertyChanged(nameof(IsSeparatedFromBottomGroup));
            }
        }

        public override void ListUpdateStarted()
        {
            _isUpdateRunning = true;

            base.ListUpdateStarted();
            foreach (SiCSidePanelItemViewModel item in _items)
                item.ListUpdateStarted();
        }

        public override void ListUpdateCompleted()
        {
            base.ListUpdateCompleted();
            foreach (SiCSidePanelItemViewModel item in _items)
                item.ListUpdateCompleted();

            // The flag is cleared and the selection rebuilt at Background priority, after work
            // already queued at higher priority. Selection changes triggered before this runs are
            // still suppressed. The field is written directly rather than through SelectedItem, so
            // rebuilding the selection sends no response.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                _isUpdateRunning = false;
                // Picks the first visible child whose adapter is checked. If none is checked, the
                // selection is null, IsChecked becomes false and SelectedItem notifies null.
                _selectedItem = _filteredItems
                    .Where(item => item != null && item.Adapter != null && item.Adapter.IsChecked == true)
                    .FirstOrDefault();
                OnPropertyChanged(nameof(IsChecked));
                OnPropertyChanged(nameof(SelectedItem));
                OnPropertyChanged(nameof(Icon));
            }), DispatcherPriority.Background);
        }

        private void ProcessUpdateItems(IEnumerable<SiSListItemInfoBase> items)
        {
            if (items == null)
                return;

            foreach (SiSListItemInfoBase item in items)
            {
                // The match is used by Update and Delete; an Update or Delete that matches no
                // existing child is ignored.
                SiCSidePanelItemViewModel itemVM = _items.FirstOrDefault(vm => vm.DoesInfoMatch(item));

                switch (item.eMsgAction)
                {
                    case SiEMessageAction.New:
                        SiIListItemInfoAdapterViewModel adapter = SiCListItemInfoAdapterViewModel.GetAdapterFor(item);
                        // The new child's adapter inherits this list's SelectionListKey before its
                        // view model is built.
                        adapter.SelectionListKey = SelectionListKey;
                        itemVM = adapter.GetSidePanelItemVM();
                        _items.Add(itemVM);
                        if (itemVM != null)
                            itemVM.Update(item);
                        break;

                    case SiEMessageAction.Update:
                        if (itemVM != null)
                            itemVM.Update(item);
                        break;

                    case SiEMessageAction.Delete:
                        if (itemVM != null)
                            _items.Remove(itemVM);
                        break;
                }
            }
        }

        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
            // A deep copy is sent, so edits to the response do not reach ItemInfo. The add button
            // is marked selected only when the new status is true.
            responseData.m_ListInfo = SiCDeepCopyHelper.DeepCopy(ItemInfo);
            if (newSelectionStatus == true && responseData.m_ListInfo.m_addButton != null)
                responseData.m_ListInfo.m_addButton.isSelected = true;
        }

        /// <summary>
        /// The list's own cleanup runs first, then each child's, in collection order.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            foreach (SiCSidePanelItemViewModel item in _items)
                item.Cleanup();
        }
    }
}
