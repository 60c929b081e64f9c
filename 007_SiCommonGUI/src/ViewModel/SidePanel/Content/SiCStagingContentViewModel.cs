/*
 * Side panel content for staging that turns incoming list items into item view models through
 * their adapters. Treatment steps go into an observable collection exposed through a filtered
 * view; button view models go into a separate list and are looked up by tool aid function. Update
 * and remove search the steps first, then the buttons, and act on the first item whose
 * DoesInfoMatch accepts the info. Removed, cleared and cleaned-up item view models get Cleanup
 * called on them. Every change to the button list re-raises change notifications for the four
 * button properties.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using SiCommonGUI.ViewModel.SidePanel.Items;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace SiCommonGUI.ViewModel.SidePanel.Content
{
    public class SiCStagingContentViewModel : SiCSidePanelContentViewModel
    {
        #region Fields

        ObservableCollection<SiCSidePanelItemViewModel> _items;
        /// <summary>
        /// Default collection view of _items; WPF shares one default view per source collection, so
        /// its filter also applies to other bindings to _items.
        /// </summary>
        ICollectionView _visibleItems;
        private List<SiCButtonViewModel> _buttonVMs;
        /// <summary>
        /// Returned by the button properties when no button matches; it is built from an info with
        /// isVisible set to false.
        /// </summary>
        private SiCButtonViewModel _invisibleButtonVM;

        #endregion

        #region Properties

        public ICollectionView VisibleItems
        {
            get { return _visibleItems; }
        }

        public SiCButtonViewModel PreviousButton
        {
            get { return GetButtonVM(SiEToolAidFunction.Staging_Previous); }
        }

        public SiCButtonViewModel PlayButton
        {
            get { return GetButtonVM(SiEToolAidFunction.Staging_Play); }
        }

        public SiCButtonViewModel NextButton
        {
            get { return GetButtonVM(SiEToolAidFunction.Staging_Next); }
        }

        public SiCButtonViewModel RecalculateButton
        {
            get { return GetButtonVM(SiEToolAidFunction.Staging_Recalculate); }
        }

        #endregion

        #region Constructor

        public SiCStagingContentViewModel(SiCSelectionListKey selectionListKey)
            : base(selectionListKey)
        {
            _items = new ObservableCollection<SiCSidePanelItemViewModel>();
            _visibleItems = CollectionViewSource.GetDefaultView(_items);

            _buttonVMs = new List<SiCButtonViewModel>();

            SiSToolAidItemInfo invisibleInfo = new SiSToolAidItemInfo();
            invisibleInfo.isVisible = false;
            _invisibleButtonVM = new SiCButtonViewModel(SiCListItemInfoAdapterViewModel.GetAdapterFor(invisibleInfo), false, false, false);

            // Filters the view to items that have an adapter reporting IsVisible, and passes the
            // Adapter.IsVisible path as the property to watch for that filter.
            SiCSidePanelHelper.InitializeCollectionView<SiCSidePanelItemViewModel>(_visibleItems, itemVM => itemVM.Adapter != null && itemVM.Adapter.IsVisible, new string[] { string.Format("{0}.{1}", nameof(SiCSidePanelItemViewModel.Adapter), nameof(SiIListItemInfoAdapterViewModel.IsVisible)) }, null);
        }

        #endregion

        #region Methods

        public override void AddItem(SiSListItemInfoBase info)
        {
            SiIListItemInfoAdapterViewModel adapter = SiCListItemInfoAdapterViewModel.GetAdapterFor(info);
            // The adapter receives this list's key before it creates and updates the item view
            // model.
            adapter.SelectionListKey = GuiElementKey;

            SiCSidePanelItemViewModel newItemVM = adapter.GetSidePanelItemVM();
            newItemVM.Update(info);

            SiCButtonViewModel buttonVM = newItemVM as SiCButtonViewModel;
            // Treatment steps go to the visible item list and buttons to the button list; an item
            // view model of any other type is created and updated but not kept.
            if (newItemVM is SiCTreatmentStepViewModel)
            {
                _items.Add(newItemVM);
            }
            else if (buttonVM != null)
            {
                _buttonVMs.Add(buttonVM);
                OnButtonPropertyChanged();
            }
        }

        public override void HandleFocusLost()
        {
        }

        public override void AddRange(IList list)
        {
            foreach (object i in list)
            {
                // Each entry is cast with as, so an entry of another type reaches AddItem as null.
                AddItem(i as SiSListItemInfoBase);
            }
        }

        public override bool UpdateItem(SiSListItemInfoBase info)
        {
            // Steps are searched before buttons and the search stops at the first match, so with
            // duplicates only the earliest item is updated.
            SiCSidePanelItemViewModel matchingItemVM = GetMatchingItemVM(info, _items.Concat<SiCSidePanelItemViewModel>(_buttonVMs));
            if (matchingItemVM == null)
            {
                return false;
            }

            matchingItemVM.Update(info);
            return true;
        }

        public override bool RemoveItem(SiSListItemInfoBase info)
        {
            SiCSidePanelItemViewModel matchingItemVM = GetMatchingItemVM(info, _items.Concat<SiCSidePanelItemViewModel>(_buttonVMs));
            if (matchingItemVM == null)
            {
                return false;
            }

            bool removed;
            if (matchingItemVM is SiCButtonViewModel)
            {
                // Removing a button re-raises the button properties so bindings pick up another
                // match or the invisible placeholder.
                removed = _buttonVMs.Remove(matchingItemVM as SiCButtonViewModel);
                OnButtonPropertyChanged();
            }
            else
            {
                removed = _items.Remove(matchingItemVM);
            }

            // Cleanup runs only when the list actually held the item.
            if (removed)
            {
                OnItemRemoved(matchingItemVM);
            }

            return removed;
        }

        public override void ClearItems()
        {
            // Copies are taken before clearing so the old view models can still be cleaned up;
            // notifications fire only after both lists are empty.
            List<SiCSidePanelItemViewModel> oldItems = new List<SiCSidePanelItemViewModel>(_items);
            List<SiCSidePanelItemViewModel> oldButtonVMs = new List<SiCSidePanelItemViewModel>(_buttonVMs);

            _items.Clear();
            _buttonVMs.Clear();

            OnButtonPropertyChanged();
            OnItemsCleared(oldItems.Concat<SiCSidePanelItemViewModel>(oldButtonVMs));
        }

        public override void Cleanup()
        {
            base.Cleanup();

            foreach (SiCSidePanelItemViewModel itemVM in _items.Concat<SiCSidePanelItemViewModel>(_buttonVMs))
            {
                itemVM.Cleanup();
            }
        }

        /// <summary>
        /// Overridable hook; by default it cleans up the removed item view model.
        /// </summary>
        protected virtual void OnItemRemoved(SiCSidePanelItemViewModel removedItem)
        {
            if (removedItem != null)
            {
                removedItem.Cleanup();
            }
        }

        protected virtual void OnItemsCleared(IEnumerable<SiCSidePanelItemViewModel> oldItems)
        {
            if (oldItems != null)
            {
                foreach (SiCSidePanelItemViewModel oldItem in oldItems)
                {
                    if (oldItem != null)
                    {
                        oldItem.Cleanup();
                    }
                }
            }
        }

        private SiCSidePanelItemViewModel GetMatchingItemVM(SiSListItemInfoBase info, IEnumerable<SiCSidePanelItemViewModel> collectionToSearch)
        {
            SiCSidePanelItemViewModel matchingItemVM = null;
            foreach (SiCSidePanelItemViewModel itemVM in collectionToSearch)
            {
                if (itemVM.DoesInfoMatch(info))
                {
                    matchingItemVM = itemVM;
                    break;
                }
            }
            return matchingItemVM;
        }

        private SiCButtonViewModel GetButtonVM(SiEToolAidFunction toolAidFunction)
        {
            // Matching is by substring: the function's name, for example "Staging_Next", only has
            // to appear in the identifier's text, and the first such button in insertion order
            // wins.
            return _buttonVMs.Where(buttonVM => buttonVM.Adapter.Identifier.ToString().Contains(toolAidFunction.ToString())).FirstOrDefault()
                ?? _invisibleButtonVM; // return invisible button if nothing found (prevents null reference errors when does not exist)
        }

        private void OnButtonPropertyChanged()
        {
            // Raised without comparing old and new values, so bindings re-read all four getters
            // after every button list change.
            OnPropertyChanged(nameof(this.PreviousButton));
            OnPropertyChanged(nameof(this.PlayButton));
            OnPropertyChanged(nameof(this.NextButton));
            OnPropertyChanged(nameof(this.RecalculateButton));
        }

        #endregion

    }
}
