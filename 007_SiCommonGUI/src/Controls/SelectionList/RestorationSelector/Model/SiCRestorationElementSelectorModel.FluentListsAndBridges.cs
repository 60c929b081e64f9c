/*
 * Keeps a short "fluent" list of at most five bridge groups plus a hidden overflow list in step
 * with the element list, and handles adding, updating, removing and clearing elements. AddItem,
 * OnItemAdded and OnItemsCleared all end in updateFluentLists, which first prunes entries no
 * longer in Items and then puts the selected bridge at the top of the fluent list. When that
 * pushes the fluent list past five groups, the sixth group is moved to the hidden list; when the
 * fluent list is short, a group is moved back from the hidden list. The selected bridge id and
 * selection level are raised as property changes and also set isPropertyUpdated while
 * isListUpdating is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using FenraNo.SelectionList;
using VelleVan;
using VelleVan.Consts;
using VelleVan.GMSIPC;
using SiCommonGUI.Helpers;
using FenraNo.Collection;
using FenraNo.Base;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Commands;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Model {
    public partial class SiCRestorationElementSelectorModel : SiCSelectionListModel<SiSRestorationElementSelectorInfo>, SiIMonolithicList {

        #region Properties
        /// <summary>
        /// Upper limit on the number of bridge groups kept in the fluent list; the code compares it
        /// against group counts, not item counts.
        /// </summary>
        private const int _fluentVisibleItemsMaxCount = 5;

        public ListCollectionView VisibleItems;
        public ListCollectionView ContainerItems;

        private SiCObservableCollection<SiCRestorationElementSelectorInfoComparableViewModel> _fluentVisibleItems;
        private SiCObservableCollection<SiCRestorationElementSelectorInfoComparableViewModel> _hiddenItems;
        private bool _isEnabledChanged;


        #endregion Properties

        #region Construction and Initializing
        /// <summary>
        /// Returns true if any group of FluentVisibleItems is named selectedGroupName or holds an
        /// item whose BridgeID equals it. A group is checked only while looping over its items, so
        /// an empty group never matches, even by name.
        /// </summary>
        private bool isElementInFluentVisibleList(string selectedGroupName) {
            foreach (CollectionViewGroup fluentVisibleGroup in this.FluentVisibleItems.Groups) {
                for (int i = 0; i < fluentVisibleGroup.ItemCount; i++) {
                    SiCRestorationElementSelectorInfoComparableViewModel infoItem = fluentVisibleGroup.Items[i] as SiCRestorationElementSelectorInfoComparableViewModel;
                    if (selectedGroupName.Equals(fluentVisibleGroup.Name) ||
                        infoItem != null && selectedGroupName.Equals(infoItem.BridgeID)) {
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the group in VisibleItems that matches by name or holds a selected item, and
        /// inserts all of its items into the fluent list. The break leaves only the inner loop, so
        /// when several groups match, the last one wins.
        /// </summary>
        private void AddSelectedToFluentList(string selectedGroupName) {
            int selectedGroupNameIndex = -1;
            int groupIndex = 0;
            foreach (CollectionViewGroup group in this.VisibleItems.Groups) {
                for (int i = 0; i < group.ItemCount; i++) {
                    SiCRestorationElementSelectorInfoComparableViewModel infoItem = group.Items[i] as SiCRestorationElementSelectorInfoComparableViewModel;
                    if (group.Name.Equals(selectedGroupName) ||
                       (infoItem != null && infoItem.IsSelected)) {

                        selectedGroupNameIndex = groupIndex;
                        break;
                    }
                }
                groupIndex++;
            }
            if (selectedGroupNameIndex > -1) {
                CollectionViewGroup selectedGroup = this.VisibleItems.Groups[selectedGroupNameIndex] as CollectionViewGroup;
                // Each item goes to index 0, so the group ends up at the front in reverse order:
                // items A, B, C are placed as C, B, A.
                for (int i = 0; i < selectedGroup.ItemCount; i++) {
                    //add items on the top of List
                    _fluentVisibleItems.Insert(0, selectedGroup.Items[i] as SiCRestorationElementSelectorInfoComparableViewModel);
                }
            }
        }

        /// <summary>
        /// Returns the BridgeID of the first selected item in Items, or null when nothing is
        /// selected; updateFluentLists treats null as "no selection".
        /// </summary>
        private string GetSelectedGroupName() {
            foreach (SiCRestorationElementSelectorInfoComparableViewModel visibleItem in Items) {
                if (visibleItem.IsSelected) {
                    return visibleItem.BridgeID;
                }
            }
            return null;
        }

        /// <summary>
        /// Acts only when FluentVisibleItems has more than five groups. Index 5 is then the sixth
        /// group, the first one past the limit. All fluent items that share that group's bridge id
        /// are moved to the end of the hidden list, so only one group moves per call.
        /// </summary>
        private void MoveTailElementFromVisibleToHidden() {
            if (this.FluentVisibleItems.Groups != null && this.FluentVisibleItems.Groups.Count > _fluentVisibleItemsMaxCount) {
                // Reads the bridge id of the first item in the overflow group, falling back to an
                // empty string when the group or item can't be resolved.
                string tailElementBridgeId = (this.FluentVisibleItems.Groups[_fluentVisibleItemsMaxCount] as CollectionViewGroup)?.Items[0] as SiCRestorationElementSelectorInfoComparableViewModel != null ?
                   ((this.FluentVisibleItems.Groups[_fluentVisibleItemsMaxCount] as CollectionViewGroup).Items[0] as SiCRestorationElementSelectorInfoComparableViewModel).BridgeID ?? string.Empty : string.Empty;
                //move backwards to remove
                for (int removedElementIndex = _fluentVisibleItems.Count - 1; removedElementIndex >= 0; removedElementIndex--) {
                    SiCRestorationElementSelectorInfoComparableViewModel infoViewModel = _fluentVisibleItems[removedElementIndex];
                    if (tailElementBridgeId.Equals(infoViewModel?.BridgeID)) {
                        _fluentVisibleItems.Remove(infoViewModel);
                        _hiddenItems.Add(infoViewModel);
                    }
                }
            }
        }

        /// <summary>
        /// Drops every hidden item of the selected bridge. It runs after AddSelectedToFluentList,
        /// which copies the bridge into the fluent list but does not remove it from the hidden
        /// list, so the bridge is never left in both lists.
        /// </summary>
        private void RemoveSelectedItemsFromHidden(string selectedGroupName) {
            // remove the items with the same bridge ID from hidden list
            if (selectedGroupName == null) {
                return;
            }
            // The loop walks backwards so that removing an item does not shift the indices still
            // to be visited.
            for (int removedElementIndex = _hiddenItems.Count - 1; removedElementIndex >= 0; removedElementIndex--) {
                SiCRestorationElementSelectorInfoComparableViewModel infoViewModel = _hiddenItems[removedElementIndex];
                if (selectedGroupName.Equals(infoViewModel.BridgeID)) {
                    _hiddenItems.Remove(infoViewModel);
                }
            }
        }

        /// <summary>
        /// Refills the fluent list by one group when it has fewer than five groups and the hidden
        /// list is not empty. The group taken is the last group of HiddenItems (index Count - 1).
        /// All of its items are appended to the end of the fluent list.
        /// </summary>
        private void MoveHeadElementFromHiddenToVisible() {
            //move the head/first item from hidden list to visible list
            if (this.FluentVisibleItems.Groups.Count >= _fluentVisibleItemsMaxCount || this.HiddenItems.Groups.Count == 0) {
                    return;
                }                
            int currentHiddenGroupCount = this.HiddenItems.Groups.Count;
            string headElementBridgeId = (this.HiddenItems.Groups[currentHiddenGroupCount - 1] as CollectionViewGroup)?.Items[0] as SiCRestorationElementSelectorInfoComparableViewModel != null ?
                           ((this.HiddenItems.Groups[currentHiddenGroupCount - 1] as CollectionViewGroup).Items[0] as SiCRestorationElementSelectorInfoComparableViewModel).BridgeID ?? string.Empty : string.Empty;

            for (int removedElementIndex = _hiddenItems.Count - 1; removedElementIndex >= 0; removedElementIndex--) {
                SiCRestorationElementSelectorInfoComparableViewModel hiddenElementInfoViewModel = _hiddenItems[removedElementIndex];
                if (headElementBridgeId.Equals(hiddenElementInfoViewModel?.BridgeID)) {
                    _hiddenItems.Remove(hiddenElementInfoViewModel);
                    _fluentVisibleItems.Add(hiddenElementInfoViewModel);
                }
            }
        }

        /// <summary>
        /// Re-sorts elements between the fluent and hidden lists. It does nothing while
        /// multi-selection is active, and the order of the steps below matters.
        /// </summary>
        private void updateFluentLists() {
            if (IsMultiSelectionActive()) { //if bridges are not merged (not compatible ... etc.)
                return;
            }

            //clear empty items
            for (int removedElementIndex = _fluentVisibleItems.Count - 1; removedElementIndex >= 0; removedElementIndex--) {
                if (!Items.Contains(_fluentVisibleItems[removedElementIndex])) {
                    _fluentVisibleItems.RemoveAt(removedElementIndex);
                }
            }
            for (int removedElementIndex = _hiddenItems.Count - 1; removedElementIndex >= 0; removedElementIndex--) {
                if (!Items.Contains(_hiddenItems[removedElementIndex])) {
                    _hiddenItems.RemoveAt(removedElementIndex);
                }
            }

            // if visible groups are less than maximum fluent visible items then each item is moved to the fluent list
            if (this.VisibleItems.Groups.Count <= _fluentVisibleItemsMaxCount) {
                _hiddenItems.Clear();
                foreach (SiCRestorationElementSelectorInfoComparableViewModel item in Items) {
                    if (!_fluentVisibleItems.Contains(item)) {
                        _fluentVisibleItems.Add(item);
                    }
                }
                return;
            }
            string selectedGroupName = GetSelectedGroupName();
            if (selectedGroupName == null) {
                if (this.VisibleItems.Groups.Count == 0) {
                    this._fluentVisibleItems.Clear();
                    this._hiddenItems.Clear();
                }
                // Compares group counts and element counts, so an element added to a bridge that
                // is already placed is caught as well.
                int groupCount = this.FluentVisibleItems.Groups.Count + this.HiddenItems.Groups.Count;
                if (groupCount != this.VisibleItems.Groups.Count ||
                    this.FluentVisibleItems.Count + this.HiddenItems.Count != this.VisibleItems.Count) {
                    foreach (SiISelectionListItem visibleItem in Items) {
                        if (!this.FluentVisibleItems.Contains(visibleItem) && !this.HiddenItems.Contains(visibleItem)) {
                            _hiddenItems.Add(visibleItem as SiCRestorationElementSelectorInfoComparableViewModel);
                        }
                    }
                }
                return;
            }

            // Example: five bridges are shown and bridge F, which is hidden, is selected. F is
            // inserted at the top, giving six groups. The sixth group moves to the hidden list,
            // F's copies are dropped from the hidden list, and the refill step is skipped because
            // five groups remain.
            if (!isElementInFluentVisibleList(selectedGroupName)) {
                AddSelectedToFluentList(selectedGroupName);
            }

            MoveTailElementFromVisibleToHidden();            
            RemoveSelectedItemsFromHidden(selectedGroupName);
            MoveHeadElementFromHiddenToVisible();
        }
        #endregion Construction and Initializing

        #region List Handling
        /// <summary>
        /// Starts an update batch: the property setters then record changes in isPropertyUpdated.
        /// Each call adds one more subscription to Items.CollectionChanged.
        /// </summary>
        public void ListUpdateStarted() {
            Items.CollectionChanged += Items_CollectionChanged;
            isListUpdating = true;
        }

        /// <summary>
        /// Returns the first element whose RestorationElementID matches, or null when there is
        /// none.
        /// </summary>
        public ViewModel.Data.SiCRestorationElementSelectorInfoViewModel GetRestorationDescription(string restorationElementId) {
            foreach (SiISelectionListItem visibleItem in Items) {
                ViewModel.Data.SiCRestorationElementSelectorInfoViewModel restElement = visibleItem as ViewModel.Data.SiCRestorationElementSelectorInfoViewModel;
                if (restElement.RestorationElementID == restorationElementId) {
                    return restElement;
                }
            }
            return null;
        }

        /// <summary>
        /// Applies new info to every fluent and hidden entry with the same element id. Each entry
        /// is then removed and re-inserted at the same index, so observers of the collection see it
        /// leave and come back with its updated values.
        /// </summary>
        private void UpdateItemInFluentList(SiSRestorationElementSelectorInfo info) {
            //update visible items
            for (var i = 0; i < _fluentVisibleItems.Count; i++) {
                var infoViewModel = _fluentVisibleItems[i];
                if (info.m_sRestorationElementID == infoViewModel.RestorationElementID) {
                    infoViewModel.Update(info, true);
                    var index = _fluentVisibleItems.IndexOf(infoViewModel);
                    _fluentVisibleItems.Remove(infoViewModel);
                    _fluentVisibleItems.Insert(index, infoViewModel);
                }
            }
            //update hidden items
            for (var i = 0; i < _hiddenItems.Count; i++) {
                var infoViewModel = _hiddenItems[i];
                if (info.m_sRestorationElementID == infoViewModel.RestorationElementID) {
                    infoViewModel.Update(info, true);
                    var index = _hiddenItems.IndexOf(infoViewModel);
                    _hiddenItems.Remove(infoViewModel);
                    _hiddenItems.Insert(index, infoViewModel);
                }
            }
        }

        /// <summary>
        /// Adds the element to Items. An unselected element in RestorationSelector mode is also
        /// appended straight to the fluent list. A selected element is left for updateFluentLists
        /// (run from OnItemAdded) to place at the top.
        /// </summary>
        public override void AddItem(SiSRestorationElementSelectorInfo info) {
            SiISelectionListItem newElementViewModel = CreateItemModel(info);
            newElementViewModel.Update(info);
            Items.Add(newElementViewModel);
            if (!newElementViewModel.IsSelected) {
                if ((newElementViewModel as SiCRestorationElementSelectorInfoComparableViewModel).RestorationMode == 
                    SiERestorationMode.RestorationSelector) {
                    this._fluentVisibleItems.Add(newElementViewModel as SiCRestorationElementSelectorInfoComparableViewModel);
                }
            }
            OnItemAdded(info, newElementViewModel);
        }

        /// <summary>
        /// After the base handling, this creates a dock bar tooltip notification for the element
        /// and re-evaluates the selection. It refreshes the bridge selection level, then rebalances
        /// the fluent lists so they include the new element.
        /// </summary>
        protected override void OnItemAdded(SiSRestorationElementSelectorInfo info, SiISelectionListItem itemModel) {
            base.OnItemAdded(info, itemModel);
            ViewModel.Data.SiCRestorationElementSelectorInfoViewModel restElementViewModel = itemModel as ViewModel.Data.SiCRestorationElementSelectorInfoViewModel;
            if (restElementViewModel != null) {
                SiCUserNotificationHelper.CreateInstanceById(restElementViewModel.RestorationElementID, EUserNotificationTargetArea.DockBarTooltip);
            }
            EvaluateSelection(info);
            this.SetSelectedBridgeSelectionLevel(info.m_sRestorationElementID);
            updateFluentLists();
        }

        /// <summary>
        /// If the element being removed belongs to ContainerItems, isGroupingChanged is set. Its
        /// tooltip notification is removed before the base removal.
        /// </summary>
        public override bool RemoveItem(SiSRestorationElementSelectorInfo info) {
            ViewModel.Data.SiCRestorationElementSelectorInfoViewModel itemModel = GetItemModel(info) as ViewModel.Data.SiCRestorationElementSelectorInfoViewModel;
            if (itemModel != null && ContainerItems.Contains(itemModel)) {
                isGroupingChanged = true;
               
            }
            if (itemModel != null) {
                SiCUserNotificationHelper.RemoveInstanceById(itemModel.RestorationElementID, EUserNotificationTargetArea.DockBarTooltip);
            }
            var result = base.RemoveItem(info);
            return result;
        }

        /// <summary>
        /// Resets both selected ids and evaluates an empty info, so the selection state matches the
        /// empty list. updateFluentLists then empties the fluent and hidden lists unless
        /// multi-selection is active.
        /// </summary>
        protected override void OnItemsCleared() {
            base.OnItemsCleared();
            OnPropertyChanged("Items");
            OnModelUpdated(EventArgs.Empty);

            // The list is empty now, so no selection can still point at an element.
            SelectedBridgeId = string.Empty;
            SelectedElementId = string.Empty;
            EvaluateSelection(new SiSRestorationElementSelectorInfo());
            updateFluentLists();
        }

        protected override void OnIsVisibleChanged(EventArgs eventArgs) {
            base.OnIsVisibleChanged(eventArgs);
            // A model that is no longer visible also closes its flyout.
            if (!this.IsVisible) {
                this.IsFlyoutVisible = false;
            }
        }

        public string SelectedBridgeId {
            get {
                return this.selectedBridgeId;
            }
            // Raises a change only when the value actually differs; during a list update it also
            // marks that a property changed.
            set {
                if (this.selectedBridgeId != value) {
                    this.selectedBridgeId = value;
                    if (this.isListUpdating) {
                        this.isPropertyUpdated = true;
                    }
                    OnPropertyChanged("SelectedBridgeId");
                }
            }
        }

        public SiESelectionLevel SelectedBridgeSelectionLevel {
            get {
                return this.selectedBridgeSelectionLevel;
            }
            // Same change-only rule as SelectedBridgeId, including the isPropertyUpdated flag
            // during list updates.
            set {
                if (this.selectedBridgeSelectionLevel != value) {
                    this.selectedBridgeSelectionLevel = value;
                    if (this.isListUpdating) {
                        this.isPropertyUpdated = true;
                    }
                    OnPropertyChanged("SelectedBridgeSelectionLevel");
                }
            }
        }

        /// <summary>
        /// Enables a restoration element button only when the element with the button's id is
        /// enabled. If several elements match, the last one decides. If none matches, or the sender
        /// is another control, CanExecute keeps its default of false.
        /// </summary>
        private void CanDoRestorationElementClicked(object sender, CanExecuteRoutedEventArgs e) {

            if (sender is Controls.SiCRestorationSelectorElementButton) {
                Controls.SiCRestorationSelectorElementButton button = (Controls.SiCRestorationSelectorElementButton)sender;
                foreach (ViewModel.Data.SiCRestorationElementSelectorInfoViewModel visibleItem in Items) {
                    if (button.RestorationElementId == visibleItem.RestorationElementID) {
                        e.CanExecute = visibleItem.IsEnabled;
                    }
                }
            }
        }

        private void PrintItems() {
            foreach (ViewModel.Data.SiCRestorationElementSelectorInfoViewModel item in Items) {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine("<ItemProperties>");
                stringBuilder.AppendLine(string.Format("{0}: {1}", "RestorationElementID", item.RestorationElementID));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "BridgeID", item.BridgeID));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "ToothNumber", item.ToothNumber));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "LastBridgeToothNumber", item.LastBridgeToothNumber));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "ExtendedDockBarTransformation", item.ExtendedDockBarTransformation));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "ElementStatus", item.ElementStatus));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "ElementLayer", item.ElementLayer));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "Type", item.Type));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "DesignMode", item.DesignMode));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "MillingDeviceSerialNumber", item.MillingDeviceSerialNumber));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "IsBridgeSelected", item.IsBridgeSelected));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "IsLocked", item.IsLocked));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "IsDenied", item.IsDenied));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "MaterialCompany", item.MaterialCompany));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "MaterialName", item.MaterialName));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "MaterialType", item.MaterialType));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "RestorationMode", item.RestorationMode));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "IsMultilayer", item.IsMultilayer));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "BlankID", item.BlankID));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "CurrentLayer", item.CurrentLayer));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "Layers", item.Layers));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "MillingDeviceName", item.MillingDeviceName));
                stringBuilder.AppendLine(string.Format("{0}: {1}", "ItemPos", item.ItemPos));
                stringBuilder.AppendLine("</ItemProperties>");
            }
        }

        /// <summary>
        /// Collects every element whose BridgeID equals the given id, in Items order. It returns an
        /// empty list rather than null when nothing matches.
        /// </summary>
        public List<SiISelectionListItem> GetBridgeItems(string restorationID) {
            var bridgeItems = new List<SiISelectionListItem>();
            foreach (ViewModel.Data.SiCRestorationElementSelectorInfoViewModel item in Items) {
                if (restorationID == item.BridgeID) {
                    bridgeItems.Add(item);
                }
            }

            return bridgeItems;
        }

        /// <summary>
        /// Copies the selection level only when the given element id is the same as
        /// SelectedBridgeId, so adding any other element leaves SelectedBridgeSelectionLevel
        /// unchanged.
        /// </summary>
        private void SetSelectedBridgeSelectionLevel(string restorationID) {
            foreach (ViewModel.Data.SiCRestorationElementSelectorInfoViewModel item in Items) {
                if (this.SelectedBridgeId == item.RestorationElementID) {
                    if (restorationID == item.RestorationElementID) {
                        this.SelectedBridgeSelectionLevel = item.SelectionLevel;
                        break;
                    }
                }
            }
        }

        #endregion List Handling

        #region public/private methods
        /// <summary>
        /// Decides container status from the element's tooth number and type alone, using
        /// SiCRestorationElementHelper.
        /// </summary>
        private bool IsContainerElement(object o)
        {
            bool isContainer;
            var viewModel = o as ViewModel.Data.SiCRestorationElementSelectorInfoViewModel;
            isContainer = Helpers.SiCRestorationElementHelper.IsContainerElement(viewModel.ToothNumber, viewModel.Type);

            return isContainer;
        }
        #endregion
    }
}
