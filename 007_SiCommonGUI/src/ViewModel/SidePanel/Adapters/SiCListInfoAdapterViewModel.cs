/*
 * Exposes a list message as one side-panel entry, either a segmented control or a combo box, that
 * owns its child item view models. Update passes each child array through ProcessUpdateItems,
 * which adds, updates or removes the children matching each info, and also refreshes the hint,
 * header and optional add button. ListUpdateStarted and ListUpdateCompleted bracket a batch of
 * updates: between them, selection changes send no responses, and afterwards selection, checked
 * state and icon are recomputed from the visible, checked children. A user selection sends a
 * response for the chosen child, and FillResponseData sends a deep copy of the whole list info.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCListInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSListInfo>, SiIItemsProvider
    {
        #region DependencyProperty
        public static readonly DependencyProperty HintProperty =
            DependencyProperty.Register(nameof(Hint), typeof(string), typeof(SiCListInfoAdapterViewModel), new FrameworkPropertyMetadata(string.Empty));

        #endregion
        #region Constructor

        public SiCListInfoAdapterViewModel(SiSListInfo itemInfo) 
            : base(itemInfo)
        {
            // The ID identifies this list for later updates, so a missing or ignore-valued ID
            // fails construction immediately.
            if (string.IsNullOrEmpty(itemInfo.m_sId) || SiSStringTemplates.IsIgnore(itemInfo.m_sId))
            {
                throw new System.InvalidOperationException("An ID must be specified for every SiSListInfo! Otherwise updates cannot be processed.");
            }

            _items = new ObservableCollection<SiCSidePanelItemViewModel>();
            _itemsView = new ListCollectionView(_items);

            // Visibility is read from each child's adapter. The same predicate drives both the
            // lazily evaluated _filteredItems query and the collection view.
            System.Func<SiCSidePanelItemViewModel, bool> filter = (item) => item.Adapter.IsVisible;
            _filteredItems = _items.Where(filter);

            // Passes the filter together with the property path it depends on.
            SiCSidePanelHelper.InitializeCollectionView(_itemsView, filter, new[] { "Adapter.IsVisible" }, null);            
        }

        #endregion
        #region Properties

        /// <summary>
        /// Never null: true when a child is selected, false otherwise.
        /// </summary>
        public override bool? IsChecked => _selectedItem != null;

        public override ImageSource Icon
        {
            get
            {
                // A combo-box list shown as a header group gets no icon.
                if ((IsHeaderGroup) && ItemInfo.m_eType == SiEListType.ComboBox)
                {
                    return null;
                }

                // Picks the icon shared by the most visible children. OrderBy is stable, so on a
                // tie the group seen last wins: icons A, A, B give A, while A, B gives B. With no
                // visible children the dummy icon is used.
                var iconGroups = _filteredItems.GroupBy(item => item.Adapter.Icon);

                if (iconGroups.Any())
                {
                    var favIconGroup = iconGroups.OrderBy((group) => group.Count()).Last();

                    return favIconGroup.Key;
                }

                return SiCSidePanelHelper.GetApplicationImageResource("IDI_DummyIcon32");
            }
        }

        public override string AutomationId => "List_" + ItemInfo.m_sId;

        public System.ComponentModel.ICollectionView ItemsView => _itemsView;

        public object SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Anything other than a side-panel item view model, including null, clears the
                // selection.
                SetField(ref _selectedItem, value as SiCSidePanelItemViewModel);

                // Only selections made outside a list update send a response; selections set while
                // an update runs are not echoed back.
                if (_selectedItem != null && !_isUpdateRunning)
                {
                    _selectedItem.SendResponse(true, null, true);
                }
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this is the base value, or a selected child exists
        /// and that child collapses to selection.
        /// </summary>
        public override bool GroupCollapsedToSelection => base.GroupCollapsedToSelection
            || _selectedItem != null && _selectedItem.Adapter.GroupCollapsedToSelection;

        [Browsable(true), Category("Evvovik"), Description("Titel der Liste")]
        public string Hint
        {
            get => (string)GetValue(HintProperty);
            set => SetValue(HintProperty, value);
        }

        /// <summary>
        /// Computed on each read from ItemInfo.m_sHeader, which Update changes before raising the
        /// notification.
        /// </summary>
        public override string Header => SiCSidePanelHelper.GetApplicationStringResource("IDS_SidePanel_{0}_Header", ItemInfo.m_sHeader);

        public SiCItemInfoViewModel<SiSItemInfoBase> AddButtonVM
        {
            get => _addButtonVM;
            private set
            {
                _addButtonVM = value;
                OnPropertyChanged();
            }
        }

        #endregion
        #region public

        protected override object GetIdentifier(SiSListInfo info)
        {
            return info.m_sId;
        }

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            switch (ItemInfo.m_eType)
            {
                case SiEListType.SegmentedControl:
                    // The list passes itself twice, as adapter and as items provider.
                    return new SiCSegmentedControlViewModel(this, this);
                case SiEListType.RadioButton:
                    // Radio-button lists reuse the combo box but show its header.
                    return new SiCComboBoxViewModel(this, this) { ShowHeader = true };
                case SiEListType.ComboBox:
                default:
                    return new SiCComboBoxViewModel(this, this);
            }
        }

        public override void Update(SiSListInfo updateInfo)
        {
            base.Update(updateInfo);

            // Each array gets the same add, update and remove handling; null arrays are skipped,
            // and new children are appended in the order of these calls.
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

            // The ignore template leaves the current hint untouched.
            if (!SiSStringTemplates.IsIgnore(updateInfo.m_sTitle))
            {
                Hint = updateInfo.m_sTitle;
            }

            // A blank or ignore-valued header keeps the previous header.
            if (!string.IsNullOrWhiteSpace(updateInfo.m_sHeader)
                && !SiSStringTemplates.IsIgnore(updateInfo.m_sHeader))
            {
                ItemInfo.m_sHeader = updateInfo.m_sHeader;
                OnPropertyChanged(nameof(Header));
            }

            if (updateInfo.m_addButton != null)
            {
                switch (updateInfo.m_addButton.eMsgAction)
                {
                    case SiEMessageAction.Add:
                        // Add creates the view model, then falls through so it also receives the
                        // initial data; a plain Update expects an earlier Add to have created it.
                        AddButtonVM = new SiCItemInfoViewModel<SiSItemInfoBase>(updateInfo.m_addButton);
                        // note: no break
                        goto case SiEMessageAction.Update;
                    case SiEMessageAction.Update:
                        AddButtonVM.Update(updateInfo.m_addButton);

                        break;
                    case SiEMessageAction.Remove:
                        AddButtonVM = null;
                        break;
                    case SiEMessageAction.UNDEFINED:
                    default:
                        break;
                }
            }
        }

        public override void ListUpdateStarted()
        {
            // Set before anything else, so selection changes raised by the base or the children
            // during the batch send no responses.
            _isUpdateRunning = true;

            base.ListUpdateStarted();

            foreach (var itemVM in _items)
            {
                itemVM.ListUpdateStarted();
            }
        }

        public override void ListUpdateCompleted()
        {
            base.ListUpdateCompleted();

            foreach (var itemVM in _items)
            {
                itemVM.ListUpdateCompleted();
            }

            // Deferred at background priority, so queued binding work that may still push
            // selections into SelectedItem runs while the flag is still set.
            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                _isUpdateRunning = false;

                // Written to the field rather than through the setter, so restoring the selection
                // never sends a response. The first visible checked child wins, or null if there
                // is none.
                _selectedItem = _filteredItems.Where(item => item != null && item.Adapter != null && item.Adapter.IsChecked == true).FirstOrDefault();
                
                OnPropertyChanged(nameof(IsChecked));
                OnPropertyChanged(nameof(SelectedItem));
                OnPropertyChanged(nameof(Icon));

            }), DispatcherPriority.Background);
        }

        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
            // A deep copy, so edits to the response, such as the add-button flag below, do not
            // alter the stored ItemInfo.
            responseData.m_ListInfo = SiCDeepCopyHelper.DeepCopy(ItemInfo);

            // Only an explicit true marks the add button selected; false and null leave the copied
            // flag as it was.
            if (newSelectionStatus == true && responseData.m_ListInfo.m_addButton != null)
            {
                responseData.m_ListInfo.m_addButton.isSelected = true;
            }
        }

        public override void Cleanup()
        {
            base.Cleanup();

            // Children are cleaned up after the base, but they stay in _items.
            foreach (var item in _items)
            {
                item.Cleanup();
            }
        }
        #endregion
        #region private

        private void ProcessUpdateItems(IEnumerable<SiSListItemInfoBase> items)
        {
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                // The existing child that matches the incoming info, or null.
                var oldItemVM = _items.FirstOrDefault(itemVM => itemVM.DoesInfoMatch(item));

                switch (item.eMsgAction)
                {
                    case SiEMessageAction.Add:
                        // The factory chooses the adapter type from the info, and the new adapter
                        // takes this list's selection key so its responses target the same list.
                        var itemVM = SiCListItemInfoAdapterViewModel.GetAdapterFor(item);
                        itemVM.SelectionListKey = SelectionListKey;

                        oldItemVM = itemVM.GetSidePanelItemVM();

                        // The new child is appended, and the fall-through to Update then gives it
                        // its initial data.
                        _items.Add(oldItemVM);

                        // note: no break or return
                        goto case SiEMessageAction.Update;
                    case SiEMessageAction.Update:
                        // Updates for unknown items are ignored.
                        oldItemVM?.Update(item);
                        break;
                    case SiEMessageAction.Remove:
                        // Removing an unknown item does nothing.
                        if (oldItemVM != null)
                        {
                            _items.Remove(oldItemVM);
                        }
                        break;
                    case SiEMessageAction.UNDEFINED:
                    default:
                        break;
                }
            }
        }

        private readonly ObservableCollection<SiCSidePanelItemViewModel> _items;
        /// <summary>
        /// Lazy LINQ query over _items; each enumeration filters the current children again.
        /// </summary>
        private readonly IEnumerable<SiCSidePanelItemViewModel> _filteredItems;
        private readonly ListCollectionView _itemsView;
        private SiCSidePanelItemViewModel _selectedItem;
        /// <summary>
        /// True from ListUpdateStarted until the deferred step of ListUpdateCompleted runs.
        /// </summary>
        private bool _isUpdateRunning;
        /// <summary>
        /// Null until an Add action for the add button arrives, and again after a Remove.
        /// </summary>
        private SiCItemInfoViewModel<SiSItemInfoBase> _addButtonVM;

        #endregion
    }
}
