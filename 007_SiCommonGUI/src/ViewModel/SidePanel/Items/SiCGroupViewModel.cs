/*
 * Container item that holds child side-panel view models in one observable collection and exposes
 * a filtered WPF view of the visible ones. It derives group-level state from the children, such as
 * the selected item, separator visibility, item count and orientation. Collapsed state, compact
 * view, list-update phases and selection changes are pushed to every child. The group subscribes
 * to each child's checked-changed and selected-items events when the child enters the collection
 * and unsubscribes when it leaves. Removed children are cleaned up unless they leave through
 * MoveItem. The adapter is a SiCGroupAdapterViewModel handed the same collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using FenraNo;
using FenraNo.Commands;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public class SiCGroupViewModel : SiCSidePanelItemViewModel
    {
        public string GroupId { get; private set; }

        /// <summary>
        /// Single backing list. The view, the visible-items query and the adapter all read this
        /// instance.
        /// </summary>
        private ObservableCollection<SiCSidePanelItemViewModel> _items;

        /// <summary>
        /// Filtered by IsVisibleItem and watched for the properties from
        /// GetLiveFilteringProperties, so visibility or compact-view changes re-filter it without
        /// rebuilding.
        /// </summary>
        private ICollectionView _visibleItemsView;
        public ICollectionView VisibleItemsView => _visibleItemsView;

        /// <summary>
        /// Deferred LINQ query over _items, re-run on every enumeration so it tracks the current
        /// children. Unlike the view, it ignores compact view.
        /// </summary>
        private IEnumerable<SiCSidePanelItemViewModel> _visibleItems;

        public SiCSidePanelItemViewModel SelectedItem
        {
            get
            {
                SiCSidePanelItemViewModel selectedItem = null;
                // Uses the first checked visible child and returns that child's
                // GroupSelectionItem, not the child itself. The result is null when no visible
                // child is checked.
                var itemVM = SelectedItems.FirstOrDefault();

                if (itemVM != null)
                {
                    selectedItem = itemVM.GroupSelectionItem;
                }

                return selectedItem;
            }
        }

        public bool HasSelectedItem => SelectedItem != null;

        public override IEnumerable<SiCSidePanelItemViewModel> SelectedItems
        {
            get
            {
                // An IsChecked of null counts as not selected, per IsValidSelectedItem.
                return _visibleItems.Where(itemVM => IsValidSelectedItem(itemVM));
            }
        }

        public IEnumerable<SiCSidePanelItemViewModel> AllVisibleItems
        {
            get
            {
                // The sequence already has this element type, so OfType only drops null entries.
                return _visibleItems.OfType<SiCSidePanelItemViewModel>();
            }
        }

        public IEnumerable<SiCSidePanelItemViewModel> AllItems => _items;
        

        public bool IsEmpty => _items == null || !_items.Any();

        /// <summary>
        /// Counts the group itself as 1 plus each child's ItemCount, taking only children that pass
        /// the view filter. For example, children reporting 1, 2 and 3 give 1+1+2+3 = 7. A null
        /// view gives 1.
        /// </summary>
        public override int ItemCount => _visibleItemsView?.OfType<SiCSidePanelItemViewModel>()
            ?.Aggregate(1, (count, item) => count + item.ItemCount) ?? 1;

        /// <summary>
        /// Taken from the first child in the collection, visible or not. An empty group yields
        /// default(Orientation), which is Horizontal.
        /// </summary>
        public Orientation ItemsOrientation => _items.Select(itemVM => itemVM.Adapter.GroupOrientation).FirstOrDefault();

        public virtual bool CollapsedToSelection => _visibleItems.Any(itemVM => itemVM.Adapter.GroupCollapsedToSelection);

        public override bool NeedsVerticalMargin => false;

        private ICommand _expandCommand;

        public ICommand ExpandCommand
        {
            get
            {
                if (_expandCommand == null)
                {
                    _expandCommand = new SiCRelayCommand(ExecuteExpandCommand, CanExecuteExpandCommand);
                }
                return _expandCommand;
            }
        }


        /// <summary>
        /// Expanding needs a selected item and at least one visible child that asks to collapse to
        /// its selection.
        /// </summary>
        protected virtual bool CanExecuteExpandCommand(object obj)
        {
            return HasSelectedItem && CollapsedToSelection;
        }

        /// <summary>
        /// Expanding means clicking the selected item, and only when it is clickable and its
        /// command can execute. Any other selection leaves the command doing nothing.
        /// </summary>
        protected virtual void ExecuteExpandCommand(object obj)
        {
            if (SelectedItem != null)
            {
                if (SelectedItem is SiCClickableItemViewModel clickableItemVM)
                {
                    if (clickableItemVM.ClickCommand != null && clickableItemVM.ClickCommand.CanExecute(null))
                    {
                        clickableItemVM.ClickCommand.Execute(null);
                    }
                }
            }
        }

        private bool _groupLevel;

        public bool GroupLevel
        {
            get { return _groupLevel; }
            // Raises the notification on every set, even when the value is unchanged, since this
            // setter does not go through SetField.
            set { _groupLevel = value; OnPropertyChanged(nameof(GroupLevel)); }
        }

        public bool HideSeparator
        {
            get
            {
                // The separator is hidden when any visible child asks for it. Under ModernImperial
                // it is also hidden unless some visible child's identifier text contains one of
                // the five listed tool names, matched as substrings.
                bool hideSeparator = AllVisibleItems.Any(itemVM => itemVM.Adapter.IsSeparatorHidden);

                if (hideSeparator == false && (SiCThemeSettings.CurrentControlStyle == EControlStyle.ModernImperial))
                {
                    if (!AllVisibleItems.Any(itemVM =>
                        itemVM.Adapter.Identifier.ToString().Contains(nameof(SiEToolAidFunction.eTAF_ToothTypeBiogeneric)) 
                        || itemVM.Adapter.Identifier.ToString().Contains(nameof(SiEToolAidFunction.eTAF_ToothTypeMenuShape))
                        || itemVM.Adapter.Identifier.ToString().Contains(nameof(SiEToolAidFunction.eTAF_ToothTypeMenuDatabase))
                        || itemVM.Adapter.Identifier.ToString().Contains(nameof(SiEToolAidFunction.eTAF_GuideSlotBuccal))
                        || itemVM.Adapter.Identifier.ToString().Contains(nameof(SiEToolAidFunction.eTAF_GuideSlotLingual))))
                    {
                        hideSeparator = true;
                    }
                }
                return hideSeparator;
            }
        }

        /// <summary>
        /// Read by HandleItemsChanged to decide whether a removed child is cleaned up. MoveItem
        /// clears it for one removal.
        /// </summary>
        private bool _canCleanUp = true;

        public SiCGroupViewModel(string groupId)
            : base(new SiCGroupAdapterViewModel())
        {
            GroupId = groupId;
            _items = new ObservableCollection<SiCSidePanelItemViewModel>();
            _visibleItems = _items.Where(itemVM => itemVM.Adapter != null && itemVM.Adapter.IsVisible);
            // Subscribing before any item is added means every child passes through
            // HandleItemsChanged and gets registered.
            _items.CollectionChanged += HandleItemsChanged;

            _visibleItemsView = new ListCollectionView(_items);
            // The filter reads IsCompactView on each call, so it reflects the current mode.
            _visibleItemsView.InitializeCollectionView<SiCSidePanelItemViewModel>(itemVM => IsVisibleItem(itemVM), GetLiveFilteringProperties());

            (Adapter as SiCGroupAdapterViewModel)?.SetItems(_items);
        }

        public void AddItemVM(SiCSidePanelItemViewModel itemVM)
        {
            // The collection event runs first and registers the child's events, and then
            // OnItemAdded copies the group's state onto it.
            _items.Add(itemVM);
            OnItemAdded(itemVM);
        }

        protected virtual void OnItemAdded(SiCSidePanelItemViewModel itemVM)
        {
            itemVM.IsCompactView = IsCompactView;
            itemVM.IsCollapsed = IsCollapsed;
            // The separator flag is cached on the child, so Update can detect a later change in
            // the adapter.
            itemVM.IsSeparatorHidden = itemVM.Adapter.IsSeparatorHidden;
        }

        public bool RemoveItem(SiSListItemInfoBase info)
        {
            var itemVM = _items.FirstOrDefault(i => i.DoesInfoMatch(info));

            // A child that hid the separator can change HideSeparator, so that property is
            // re-announced.
            if (itemVM != null && itemVM.IsSeparatorHidden)
            {
                OnItemUpdated(itemVM);
            }

            // With no match, itemVM is null and Remove returns false without changing the list.
            return _items.Remove(itemVM);
        }

        public SiCSidePanelItemViewModel GetItem(SiSListItemInfoBase info)
        {
            var itemVM = _items.FirstOrDefault(i => i.DoesInfoMatch(info));
            return itemVM;
        }

        /// <summary>
        /// Remove item without calling cleanup.
        /// </summary>
        /// <param name="info">Info used to find item.</param>
        /// <returns>Whether item was moved or not.</returns>
        public bool MoveItem(SiSListItemInfoBase info)
        {
            // Suppresses Cleanup in HandleItemsChanged for this one removal, so the child stays
            // usable for re-adding elsewhere. The flag is set back right after.
            _canCleanUp = false;
            bool movedItem = RemoveItem(info);
            _canCleanUp = true;
            return movedItem;
        }

        public override void Cleanup()
        {
            base.Cleanup();

            // The collection handler is detached first, so the loop unhooks and cleans each child
            // itself. The children remain in _items.
            _items.CollectionChanged -= HandleItemsChanged;
            foreach (var itemVM in _items)
            {
                UnregisterFromItemEvents(itemVM);
                itemVM.Cleanup();
            }
        }

        /// <summary>
        /// The group matches an info when any direct child matches it, which lets a lookup by child
        /// info land on the group that holds it.
        /// </summary>
        public override bool DoesInfoMatch(SiSListItemInfoBase info)
        {            
            foreach(var itemVM in _items)
            {
                if(itemVM != null && itemVM.DoesInfoMatch(info))
                {
                    return true;
                }
            }

            return false;
        }

        public override void Update(SiSListItemInfoBase updateInfo)
        {
            base.Update(updateInfo);

            // The update reaches only the first direct child matching the info.
            var item = GetItem(updateInfo);
            if (item != null)
            {
                item.Update(updateInfo);

                // Compares the cached flag with the adapter, so HideSeparator is re-announced only
                // on a real change.
                if (item.IsSeparatorHidden != item.Adapter.IsSeparatorHidden)
                {
                    item.IsSeparatorHidden = item.Adapter.IsSeparatorHidden;
                    OnItemUpdated(item);
                }
            }
        }

        protected virtual void OnItemUpdated(SiCSidePanelItemViewModel itemVM)
        {
            OnPropertyChanged(nameof(HideSeparator));
        }

        protected override void OnIsCollapsedChanged()
        {
            base.OnIsCollapsedChanged();
            foreach (var itemVM in _items)
            {
                itemVM.IsCollapsed = IsCollapsed;
            }
        }

        protected override void OnIsCompactViewChanged()
        {
            base.OnIsCompactViewChanged();
            foreach (var itemVM in _items)
            {
                itemVM.IsCompactView = IsCompactView;
            }
        }

        public override void ListUpdateStarted()
        {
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

            // The three selection-related properties are raised now and again at Background
            // priority, after higher-priority queued dispatcher work has run, so bindings also see
            // their values as they stand then.
            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                OnPropertyChanged(nameof(CollapsedToSelection));
                OnPropertyChanged(nameof(HasSelectedItem));
                OnPropertyChanged(nameof(SelectedItem));
            }), System.Windows.Threading.DispatcherPriority.Background);
            OnPropertyChanged(nameof(HasSelectedItem));
            OnPropertyChanged(nameof(SelectedItem));
            OnPropertyChanged(nameof(CollapsedToSelection));
            OnPropertyChanged(nameof(ItemCount));
            OnPropertyChanged(nameof(IsCompactView));
            OnPropertyChanged(nameof(ItemsOrientation));
        }

        public override void HandleSelectionWithinSidePanelChanged(IEnumerable<SiCSidePanelItemViewModel> selectedItems)
        {
            base.HandleSelectionWithinSidePanelChanged(selectedItems);
            foreach(var itemVM in _items)
            {
                itemVM.HandleSelectionWithinSidePanelChanged(selectedItems);
            }
        }

        protected virtual bool IsVisibleItem(SiCSidePanelItemViewModel itemVM)
        {
            return itemVM.Adapter != null && itemVM.Adapter.IsVisible &&
                (!IsCompactView || itemVM.Adapter.IsVisibleInCompactView);
        }

        protected virtual string[] GetLiveFilteringProperties()
        {
            // Paths are relative to each child. IsCompactView here is the child's own property,
            // which OnIsCompactViewChanged keeps equal to the group's.
            return new string[] { "Adapter.IsVisible", nameof(IsCompactView), "Adapter.IsVisibleInCompactView" };
        }

        protected virtual bool IsValidSelectedItem(SiCSidePanelItemViewModel itemVM)
        {
            // A null IsChecked counts as false.
            var isValidSelectedItem = itemVM.Adapter != null && itemVM.Adapter.IsChecked.GetValueOrDefault();
            return isValidSelectedItem;
        }

        private void HandleItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Add carries only NewItems, Remove only OldItems and Replace both, so each is checked
            // for null.
            if (e.NewItems != null)
            {
                foreach (var itemVM in e.NewItems.OfType<SiCSidePanelItemViewModel>())
                {
                    RegisterForItemEvents(itemVM);
                }
            }

            if (e.OldItems != null)
            {
                foreach (var itemVM in e.OldItems.OfType<SiCSidePanelItemViewModel>())
                {
                    if (itemVM != null)
                    {
                        UnregisterFromItemEvents(itemVM);
                        // Skipped while MoveItem is running.
                        if (_canCleanUp)
                            itemVM.Cleanup();
                    }
                }
            }

            OnPropertyChanged(nameof(IsEmpty));
            OnPropertyChanged(nameof(HasSelectedItem));
            OnPropertyChanged(nameof(SelectedItem));
        }        

        private void RegisterForItemEvents(SiCSidePanelItemViewModel itemVM)
        {
            // Children without an adapter are never subscribed, and UnregisterFromItemEvents skips
            // them the same way.
            if (itemVM != null && itemVM.Adapter != null)
            {
                itemVM.Adapter.IsCheckedChanged += HandleItemCheckedChanged;
                itemVM.SelectedItemsChanged += HandleItemSelectedItemsChanged;
            }
        }

        private void UnregisterFromItemEvents(SiCSidePanelItemViewModel itemVM)
        {
            if (itemVM != null && itemVM.Adapter != null)
            {
                itemVM.SelectedItemsChanged -= HandleItemSelectedItemsChanged;
                itemVM.Adapter.IsCheckedChanged -= HandleItemCheckedChanged;
            }
        }

        /// <summary>
        /// A child's checked state decides SelectedItem, so both derived properties are
        /// re-announced.
        /// </summary>
        private void HandleItemCheckedChanged(object sender, System.EventArgs e)
        {
            OnPropertyChanged(nameof(SelectedItem));
            OnPropertyChanged(nameof(HasSelectedItem));
        }

        private void HandleItemSelectedItemsChanged(object sender, System.EventArgs e)
        {
            // A child's selection change is raised again as this group's own.
            OnSelectedItemsChanged();
        }
    }
}
