/*
 * Keeps the state behind a restoration element selector. The flat Items list is shown through two
 * filtered views: VisibleItems holds non-container elements, grouped with
 * SiCBridgeIdGroupConverter, and ContainerItems holds container elements. VisibleItems is split
 * further into FluentVisibleItems and HiddenItems. FluentVisibleItems takes up to
 * _fluentVisibleItemsMaxCount groups, starting at the selected group and wrapping around, and
 * HiddenItems takes the rest. Incoming infos go through UpdateItem, which records change flags,
 * then OnItemUpdated or OnItemRemoved, which recompute SelectedBridgeId and SelectedElementId and
 * rebuild the split. ListUpdateCompleted turns the collected flags into property-change and
 * ModelUpdated notifications and resets them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI.AppSpecific;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Commands;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controls;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Helper;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel;
using SiCommonGUI.ViewModel.Data;
using VelleVan;
using SiCommonResources.Common.Helpers;
using System.Windows.Controls;
using FenraNo.Base;
using FenraNo.Collection;
using FenraNo.CustomControls.ToothSelector;
using FenraNo.CustomControls.ToothSelector.Comparer;
using FenraNo.CustomControls.ToothSelector.Model;
using FenraNo.SelectionList;
using SiCommonGUI.Managers;
using SiCommonGUI.Controls.SelectionList.ToothSelector;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Model
{
    /// <summary>
    /// A Model for the <see cref="SiCRestorationElementSelector"/> control
    /// </summary>
    public partial class SiCRestorationElementSelectorModel : SiCSelectionListModel<SiSRestorationElementSelectorInfo> , SiIMonolithicList,SiIDockItemStateInfoReceiver
    {
        /// <summary>
        /// Evaluated once when the type is initialized, so a later change of display mode does not
        /// switch an existing model between tooth-number order and BlankID order.
        /// </summary>
        private static bool IsCerecMode = SiCToothSelectorController.ToothSelectorDisplayMode == SiEToothSelectorDisplayMode.Cerec;

        /// <summary>
        /// Views over _fluentVisibleItems and _hiddenItems. They reuse the visibility filter and
        /// the bridge grouping, so their group counts can be compared with
        /// VisibleItems.Groups.Count.
        /// </summary>
        public ListCollectionView FluentVisibleItems;
        public ListCollectionView HiddenItems;

        /// <summary>
        /// OnItemUpdated sets this just before calling UpdateFluentLists, which clears it. While it
        /// is set, UpdateFluentLists may skip the rebuild when grouping, odontogram and selected
        /// group are unchanged. Removals leave it false, so they always rebuild.
        /// </summary>
        private bool _isListUpdated;
        /// <summary>
        /// Copied from groupsChanged on each rebuild. The call after a group-count change therefore
        /// rebuilds again, even if the selected group is already in the fluent list.
        /// </summary>
        private bool _isforceUpdate;
        /// <summary>
        /// Selected group name used by the last rebuild; compared against so a rebuild can be
        /// skipped when the selection has not moved.
        /// </summary>
        private string _previousSelectedGroupName;

        /// <summary>
        /// Set only when the performance probe is enabled and the clicked button has a non-empty
        /// element ID.
        /// </summary>
        public string UserClickedElementId { get; set; }
        
        /// <summary>
        /// Bridge ID of the last expanded dock item, rebuilt by UpdateDockItemList. When it is set,
        /// EvaluateSelection only adopts a selected bridge whose ID matches it.
        /// </summary>
        public string SelectedJawID { get; set; }

        #region Methods
        public SiCRestorationElementSelectorModel()
        {
            // PropertyName "" groups on the item itself, so the converter receives the whole view
            // model. Its result becomes the group name that the selection helpers compare against.
            VisibleItems = new ListCollectionView(Items)
            {
                Filter = IsVisibleItem,
                GroupDescriptions =
                {
                    new PropertyGroupDescription
                    {
                        // Group the items by name.
                        PropertyName = "",
                        // Group the items by BridgeID and not by it's value
                        Converter = new SiCBridgeIdGroupConverter()
                    }
                }
            };

            if (IsCerecMode)
            {
                // Cerec mode orders visible items by tooth number through SiCToothSorter. The
                // casts expect every item to be a
                // SiCRestorationElementSelectorInfoComparableViewModel.
                VisibleItems.CustomSort = Comparer<object>.Create((x, y) => _toothsorter.Compare((x as SiCRestorationElementSelectorInfoComparableViewModel).ToothNumber, (y as SiCRestorationElementSelectorInfoComparableViewModel).ToothNumber));
                // Overwrites the value taken by the field initializer; IsOdontogramChanged
                // compares against this field.
                _odontogramType = SiCOdontogramManager.Instance.Odontogram;
            }
            else
            {
                // Outside Cerec mode the view keeps Items order, unless the configuration asks for
                // ascending BlankID.
                if (SiCConfigurationManager.Instance.Configuration.RestorationsConfiguration.SortVisibleItemsByBlankID)
                {
                    VisibleItems.SortDescriptions.Add(new SortDescription
                    {
                        PropertyName = "BlankID",
                        Direction = ListSortDirection.Ascending,
                    });
                }
            }

            // Same source with the opposite filter, so each item appears in exactly one of
            // VisibleItems and ContainerItems.
            ContainerItems = new ListCollectionView(Items)
            {
                Filter = IsContainerElement,
            };

            // Backing collections for the split lists. FillItems and
            // MoveTailElementFromHiddenToVisible fill them, and UpdateFluentLists clears them when
            // nothing is visible.
            _fluentVisibleItems = new SiCObservableCollection<SiCRestorationElementSelectorInfoComparableViewModel>();
            _hiddenItems = new SiCObservableCollection<SiCRestorationElementSelectorInfoComparableViewModel>();

            FluentVisibleItems = new ListCollectionView(_fluentVisibleItems)
            {
                Filter = IsVisibleItem,
                GroupDescriptions =
                {
                    new PropertyGroupDescription
                    {
                        // Group the items by name.
                        PropertyName = "",
                        // Group the items by BridgeID and not by it's value
                        Converter = new SiCBridgeIdGroupConverter()
                    }
                }
            };

            HiddenItems = new ListCollectionView(_hiddenItems)
            {
                Filter = IsVisibleItem,
                GroupDescriptions =
                {
                    new PropertyGroupDescription
                    {
                        // Group the items by name.
                        PropertyName = "",
                        // Group the items by BridgeID and not by it's value
                        Converter = new SiCBridgeIdGroupConverter()
                    }
                }
            };

            // Splits whatever Items holds at construction; both split lists are cleared when
            // VisibleItems has no groups.
            UpdateFluentLists();
            // A class-level binding routes the command from any ButtonBase to
            // DoRestorationElementClicked, which ignores senders that are not
            // SiCRestorationSelectorElementButton.
            CommandManager.RegisterClassCommandBinding(
                typeof(ButtonBase),
                new CommandBinding(
                    SiCRestorationElementCommands.RestorationElementCommand,
                    DoRestorationElementClicked,
                    CanDoRestorationElementClicked
                )
            );
        }

        /// <summary>
        /// Tracks the change of odontogram mode and triggers the update of the VisibleItems list
        /// </summary>
        /// <returns></returns>
        private bool IsOdontogramChanged()
        {
            // change of odontogram mode can happen more than once
            if (_odontogramType != SiCOdontogramManager.Instance.Odontogram)
            {
                // Refresh re-applies filter, sort and grouping, so VisibleItems reflects the new
                // odontogram before UpdateFluentLists compares group counts.
                _odontogramType = SiCOdontogramManager.Instance.Odontogram;
                VisibleItems.Refresh();

                return true;
            }
            
            return false;
        }
        
        /// <summary>
        /// checks if lists are split and selected element is visible in left/fluent visible list
        /// </summary>
        /// <param name="selectedGroupName"></param>
        /// <returns></returns>
        private bool IsElementInFluentVisibleList(string selectedGroupName)
        {
            // Matches either a group whose name equals the selected name or any item whose
            // BridgeID equals it. string.Equals(object) is false when the group name is not a
            // string.
            foreach (CollectionViewGroup group in FluentVisibleItems.Groups)
            {
                for (var i = 0; i < group.ItemCount; i++)
                {
                    var item = group.Items[i] as SiCRestorationElementSelectorInfoComparableViewModel;
                    if ((selectedGroupName.Equals(group.Name) || item != null && selectedGroupName.Equals(item.BridgeID)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Return single selected element in visible list or bridge parent for selected bridge element
        /// </summary>
        /// <param name="selectedGroupName"></param>
        /// <returns></returns>
        private SiCRestorationElementSelectorInfoComparableViewModel GetSelectedElementInVisibleList(string selectedGroupName)
        {
            // find Group
            foreach (CollectionViewGroup group in VisibleItems.Groups)
            {
                for (var i = 0; i < group.ItemCount; i++)
                {
                    var item = group.Items[i] as SiCRestorationElementSelectorInfoComparableViewModel;
                    // Returns the first matching item in view order. UpdateFluentLists uses its
                    // view index as the start of the fluent list.
                    if (selectedGroupName.Equals(group.Name) || (item != null && selectedGroupName.Equals(item.BridgeID)))
                    {
                        return item;
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Check whether multi selection is active. Multi selection can occur only with crowns
        /// </summary>
        /// <returns></returns>
        private bool IsMultiSelectionActive()
        {
            // Multi-selection means the selected items carry at least two different BridgeIDs.
            // Selected items with BridgeIDs "A", "A", "B" give true; "A", "A" gives false.
            var isMultiSelection = false;
            string previousBridgeId = null;
            // The typed foreach casts every item, so Items must hold only
            // SiCRestorationElementSelectorInfoComparableViewModel instances.
            foreach (SiCRestorationElementSelectorInfoComparableViewModel item in Items)
            {
                if (item.IsSelected)
                {
                    // The first selected item sets the reference bridge. A null BridgeID leaves
                    // the reference unset, and the next selected item takes its place.
                    if (previousBridgeId == null)
                    {
                        previousBridgeId = item.BridgeID;
                        continue;
                    }

                    if (previousBridgeId != null && previousBridgeId != item.BridgeID)
                    {
                        isMultiSelection = true;
                        break;
                    }
                }
            }

            return isMultiSelection;
        }
        
        /// <summary>
        /// MoveToVisible tail element (the first one in hidden list) to visible list
        /// </summary>
        private void MoveTailElementFromHiddenToVisible()
        { 
            // Called right after FillItems. There, hidden items appear only once the fluent list
            // holds _fluentVisibleItemsMaxCount groups, so the last-group index below is in range.
            if (HiddenItems.Groups.Count == 0)
            {
                return;
            }

            // The last fluent group is the one FillItems may have cut off: after it filled the
            // list, further items of that group went to hidden. The BridgeID of its first item
            // identifies the group.
            var tailElement = (FluentVisibleItems.Groups[_fluentVisibleItemsMaxCount - 1] as CollectionViewGroup).Items[0] as SiCRestorationElementSelectorInfoComparableViewModel;
            var tailElementGroupName = tailElement?.BridgeID ?? string.Empty; 

            // move tail element to visible from hidden
            for (var i = _hiddenItems.Count - 1; i >= 0; i--)
            {
                var item = _hiddenItems[i];
                if (tailElementGroupName.Equals(item?.BridgeID))
                {
                    _hiddenItems.Remove(item);
                    _fluentVisibleItems.Add(item);
                }
            }
        }
        
        /// <summary>
        /// Group items in FluentVisibleItems list for quick selection 
        /// </summary>
        private void UpdateFluentLists()
        {
            // Runs first because it also updates _odontogramType and refreshes VisibleItems, and
            // the group counts below depend on that.
            var isOdontogramChanged = IsOdontogramChanged();

            // While items of several bridges are selected, the split lists are left as they are.
            if (IsMultiSelectionActive()) return;

            // Differs when VisibleItems gained or lost groups since the last split, or when one
            // group is split across both lists.
            var groupsChanged = FluentVisibleItems.Groups.Count + HiddenItems.Groups.Count != VisibleItems.Groups.Count;

            if (VisibleItems.Groups.Count > 0)
            {
                var selectedGroupName = GetSelectedGroupName();

                // First shortcut: an item update with no structural change skips the rebuild
                // unless the selected group moved.
                if (_isListUpdated && !groupsChanged && !isOdontogramChanged)
                {
                    // restoration is not selected or selected element does not changed 
                    if (selectedGroupName == null || selectedGroupName == _previousSelectedGroupName)
                    {
                        _isListUpdated = false;
                        return;
                    }
                }
                _previousSelectedGroupName = selectedGroupName;
                
                var startIndex = 0;
                SiCRestorationElementSelectorInfoComparableViewModel selectedElementInVisibleList;
                if (selectedGroupName != null)
                {
                    // Second shortcut: the selected group is already shown in the fluent list and
                    // nothing forces a rebuild.
                    if (IsElementInFluentVisibleList(selectedGroupName) && !groupsChanged && !isOdontogramChanged && !_isforceUpdate && _isListUpdated)
                    {
                        _isListUpdated = false;
                        return;
                    }
                    
                    selectedElementInVisibleList =
                        GetSelectedElementInVisibleList(selectedGroupName);

                    // The selected element leads the fluent list only when there are more groups
                    // than fit. Example: 7 groups, maximum 5, selected element at view index 4, so
                    // startIndex is 4; otherwise the split starts at 0.
                    if (selectedElementInVisibleList != null && VisibleItems.Groups.Count > _fluentVisibleItemsMaxCount)
                    {
                        startIndex = VisibleItems.IndexOf(selectedElementInVisibleList);
                    }
                }

                _isListUpdated = false;
                // Remembers a group-count change so the next call rebuilds even where its
                // shortcuts would apply.
                _isforceUpdate = groupsChanged;
                FillItems(startIndex);
                
                // More groups across both lists than in VisibleItems means FillItems split one
                // group; its hidden part is moved back.
                if (VisibleItems.Groups.Count < FluentVisibleItems.Groups.Count + HiddenItems.Groups.Count)
                {
                    MoveTailElementFromHiddenToVisible();
                }
            }
            else
            {
                // No visible groups: both split lists are emptied.
                _isListUpdated = false;
                _fluentVisibleItems.Clear();
                _hiddenItems.Clear();
            }
        }
        
        /// <summary>
        /// Fill the left/fluent visible list with element groups and right/fluent hidden list with the other groups in the correct order
        /// </summary>
        /// <param name="startIndex"></param>
        private void FillItems(int startIndex)
        {
            // Example with 5 visible items, each in its own group, startIndex 3 and maximum 2.
            // Items 3 and 4 fill the fluent list, then the loop wraps to indices 0 to 2, which all
            // go to hidden.
            _fluentVisibleItems.Clear();
            _hiddenItems.Clear();

            var indexFrom = startIndex;
            var indexTo = VisibleItems.Count - 1;
            
            // start from selected item and move forward until list ends and then move from begging until the selected element is reached
            
            while (indexFrom <= indexTo)
            {
                // fluent/left visible list is not full
                if (FluentVisibleItems.Groups.Count < _fluentVisibleItemsMaxCount)
                {
                    _fluentVisibleItems.Add(VisibleItems.GetItemAt(indexFrom++) as SiCRestorationElementSelectorInfoComparableViewModel);
                }
                // fluent/left visible list is full. The rest of the items move to hidden list
                else
                {
                    _hiddenItems.Add(VisibleItems.GetItemAt(indexFrom++) as SiCRestorationElementSelectorInfoComparableViewModel);
                }

                // Wraps once: after the end of the view, continue from 0 up to startIndex - 1.
                // With startIndex 0 the range becomes 0 to -1 and the loop ends. After the wrap,
                // indexFrom ends equal to startIndex, so no second reset happens.
                if (indexFrom > indexTo && indexFrom != startIndex)
                {
                    indexFrom = 0;
                    indexTo = startIndex - 1;
                }
            }
        }

        /// <summary>
        /// Flags collected during a list update and turned into notifications by
        /// ListUpdateCompleted, which clears them all. SelectedElementId reads isListUpdating,
        /// Items_CollectionChanged sets isItemsUpdated, and UpdateItem sets the other three.
        /// </summary>
        private bool isListUpdating = false;
        private bool isItemsUpdated = false;
        private bool isPropertyUpdated = false;
        private bool isGroupingChanged = false;
        private bool isItemsPropertyUpdated = false;
        private SiESelectionLevel selectedBridgeSelectionLevel;


        public void ListUpdateCompleted()
        {
            // Stops counting collection changes; from here only the flags already collected decide
            // which notifications go out.
            Items.CollectionChanged -= Items_CollectionChanged;

            if (isGroupingChanged)
            {
                // Grouping depends on BridgeID, Type or BlankType, so the view is regrouped only
                // when UpdateItem saw one of those change.
                VisibleItems.Refresh();
            }

            if (isItemsUpdated)
            {
                // Raising "HiddenItems" also recomputes ShowHiddenItemsBadge through the
                // OnPropertyChanged override below.
                OnPropertyChanged("Items");
                OnPropertyChanged("VisibleItems");
                OnPropertyChanged("ContainerItems");
                OnPropertyChanged("FluentVisibleItems");
                OnPropertyChanged("HiddenItems");
            }
            else
            {
                // Only display properties changed, so notifying "Items" alone is enough.
                if (isItemsPropertyUpdated)
                {
                    OnPropertyChanged("Items");
                }
            }

            // ModelUpdated is raised for status, transformation or selection changes and for
            // collection changes, but not for display-only changes.
            if (isPropertyUpdated || isItemsUpdated)
            {
                OnModelUpdated(EventArgs.Empty);
            }

            if (_isEnabledChanged)
            {
                // Makes WPF re-query CanExecute, so element buttons pick up changed enabled
                // states.
                CommandManager.InvalidateRequerySuggested();
            }

            this.isItemsUpdated = false;
            this.isPropertyUpdated = false;
            this.isListUpdating = false;
            this.isGroupingChanged = false;
            this.isItemsPropertyUpdated = false;
        }

        void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change to Items during the update counts, including the remove and reinsert done
            // in UpdateItem.
            this.isItemsUpdated = true;
        }


        public event EventHandler ModelUpdated;

        void OnModelUpdated(EventArgs e)
        {
            // Copying the delegate first keeps the null check and the call on the same handler
            // list, even if a subscriber detaches in between.
            EventHandler modelUpdatedHandler = ModelUpdated;
            if (modelUpdatedHandler != null)
            {
                modelUpdatedHandler(this, e);
            }
        }
        #endregion
        /// <summary>
        /// Initialized at construction; IsOdontogramChanged compares against it and updates it.
        /// </summary>
        private SiEOdontogramType _odontogramType = SiCOdontogramManager.Instance.Odontogram;
        private readonly SiCToothSorter _toothsorter = new SiCToothSorter();
        
        /// <summary>
        /// Compares the incoming info with the current view model before base.UpdateItem applies
        /// it, so each flag reflects a real change. Enum values 0 or -1 and ignore-template strings
        /// mean that no value was supplied, and they are skipped.
        /// </summary>
        public override bool UpdateItem(SiSRestorationElementSelectorInfo info)
        {
            bool ret = false;
            SiCRestorationElementSelectorInfoViewModel itemModel = GetItemModel(info) as SiCRestorationElementSelectorInfoViewModel;
            if (itemModel != null)
            {
                if (info.m_eExtendedDockBarTransformation != 0 && itemModel.ExtendedDockBarTransformation != info.m_eExtendedDockBarTransformation)
                {
                    this.isPropertyUpdated = true;
                }
                if (!this.isPropertyUpdated)
                    if (info.m_eElementStatus != 0 && itemModel.ElementStatus != info.m_eElementStatus)
                    {
                        this.isPropertyUpdated = true;
                    }

                // Set for every known element, so ListUpdateCompleted re-queries command state
                // after any update of an existing item.
                _isEnabledChanged = true;

                // A different BridgeID, Type or BlankType can move the item to another group, so
                // ListUpdateCompleted must refresh VisibleItems.
                if (itemModel.BridgeID != null &&
                    !SiSStringTemplates.IsIgnore(info.m_sBridgeID) &&
                    !info.m_sBridgeID.Equals(itemModel.BridgeID))
                {
                    isGroupingChanged = true;
                }
                if ((int)info.m_eType != -1 && info.m_eType != itemModel.Type)
                {
                    isGroupingChanged = true;
                }
                if ((int)info.m_eBlankType != -1 && info.m_eBlankType != itemModel.BlankType)
                {
                    isGroupingChanged = true;
                }

                // The remaining checks flag display-only changes. String fields are compared only
                // when the current value is non-null and the incoming one is not the ignore
                // template.
                if (info.m_eItemPos != itemModel.ItemPos)
                {
                    isItemsPropertyUpdated = true;
                }

                if (info.m_eTooltipDetails != itemModel.TooltipDetails)
                {
                    isItemsPropertyUpdated = true;
                }

                if (itemModel.MillingDeviceName != null &&
                    !SiSStringTemplates.IsIgnore(info.m_sMillingDeviceName) &&
                    !info.m_sMillingDeviceName.Equals(itemModel.MillingDeviceName))
                {
                    isItemsPropertyUpdated = true;
                }

                if (itemModel.MaterialName != null &&
                    !SiSStringTemplates.IsIgnore(info.m_sMaterialName) &&
                    !info.m_sMaterialName.Equals(itemModel.MaterialName))
                {
                    isItemsPropertyUpdated = true;
                }

                if (itemModel.BlankID != null &&
                    !SiSStringTemplates.IsIgnore(info.m_sBlankID) &&
                    !info.m_sBlankID.Equals(itemModel.BlankID))
                {
                    isItemsPropertyUpdated = true;
                }

                if (itemModel.MaterialType != null &&
                    !SiSStringTemplates.IsIgnore(info.m_sMaterialType) &&
                    !info.m_sMaterialType.Equals(itemModel.MaterialType))
                {
                    isItemsPropertyUpdated = true;
                }

                if (itemModel.MaterialCompany != null &&
                    !SiSStringTemplates.IsIgnore(info.m_sMaterialCompany) &&
                    !info.m_sMaterialCompany.Equals(itemModel.MaterialCompany))
                {
                    isItemsPropertyUpdated = true;
                }

                if (itemModel.ToothLine != null &&
                    !SiSStringTemplates.IsIgnore(info.m_sToothLine) &&
                    !info.m_sToothLine.Equals(itemModel.ToothLine))
                {
                    isItemsPropertyUpdated = true;
                }

                if (itemModel.MoldDescription != null &&
                    !SiSStringTemplates.IsIgnore(info.m_sMoldDescription) &&
                    !info.m_sMoldDescription.Equals(itemModel.MoldDescription))
                {
                    isItemsPropertyUpdated = true;
                }

                // Applies the info; the flags above were computed from the values held before this
                // call.
                ret = base.UpdateItem(info);

                // In case Items update is not sorting the changed order
                if (isItemsPropertyUpdated)
                {
                    // Removing and reinserting at the same index raises collection-changed events,
                    // so the views re-sort and regroup the item. The flag stays set until
                    // ListUpdateCompleted, so items updated later in the same batch are reinserted
                    // too.
                    var index = this.Items.IndexOf(itemModel);
                    Items.Remove(itemModel);
                    Items.Insert(index, itemModel);
                }
            }
            
            // Runs for every info, including one with no matching item.
            UpdateItemInFluentList(info);
            
            return ret;
        }

        public void UpdateDockItemList(List<SiSDockItemStateInfo> infoList)
        {
            // Cleared first, so a null or empty list, or one without an expanded item, leaves no
            // jaw selected. With several expanded items, the last one wins.
            this.SelectedJawID = null;
            if (infoList == null || infoList.Count == 0) return;

            foreach (var itemInfo in infoList)
            {
                if (itemInfo != null)
                {
                    if (itemInfo.m_isExpandedDockItem == true)
                    {
                        this.SelectedJawID = itemInfo.m_sBridgeID;
                    }
                }
            }
        }

        #region Base Class Overrides
        protected override FenraNo.SelectionList.SiISelectionListItem CreateItemModel(SiSRestorationElementSelectorInfo info)
        {
            // Ignores info: each new item starts as a fresh comparable view model.
            var comparableViewModel = new SiCRestorationElementSelectorInfoComparableViewModel();

            return comparableViewModel;
        }

        protected override FenraNo.SelectionList.SiISelectionListItem GetItemModel(SiSRestorationElementSelectorInfo info)
        {
            // Linear search by RestorationElementID. A null result means the element is unknown or
            // was removed, and UpdateItem and EvaluateSelection branch on that.
            foreach (SiCRestorationElementSelectorInfoViewModel description in Items)
            {
                if (info.m_sRestorationElementID == description.RestorationElementID)
                    return description;
            }

            return null;
        }

        /// <summary>
        /// Keeps SelectedBridgeId and SelectedElementId in step with one info. Selecting element
        /// "E2" of bridge "B1" at element level, with no jaw selected, sets SelectedBridgeId to
        /// "B1" and SelectedElementId to "E2". Deselecting "E2" later clears SelectedElementId.
        /// </summary>
        private void EvaluateSelection(SiSRestorationElementSelectorInfo info)
        {
            if (Items.Count > 0)
            {
                if (info != null)
                {
                    var selectedDescription = GetItemModel(info) as SiCRestorationElementSelectorInfoViewModel;

                    if (selectedDescription != null)
                    {
                        var bridgeId = selectedDescription.BridgeID;
                        var isBridgeLike = selectedDescription.Type == EInterfaceRestorationType.EIRT_BRIDGE ||
                                           selectedDescription.Type ==
                                           EInterfaceRestorationType.EIRT_BRIDGE_SUPPORTING_IMPLANT;
                        // A crown in a bridge has a real bridge ID that differs from its own
                        // element ID. The bridge's own element has an ID equal to its BridgeID.
                        var isCrownInBridge = !SiSStringTemplates.IsIgnore(bridgeId) &&
                                              !SiSStringTemplates.IsIgnore(info.m_sRestorationElementID) &&
                                              info.m_sRestorationElementID != bridgeId;
                        if (info.isSelected.HasValue)
                        {
                            if ((isBridgeLike && info.isSelected.Value) ||
                                (isCrownInBridge && info.isSelected.Value)) // in case either bridge or
                            {
                                // With a jaw expanded, a selected bridge is adopted only if it is
                                // that jaw's bridge; otherwise SelectedBridgeId keeps its value.
                                if (SelectedJawID != null)
                                {
                                    if (SelectedJawID == bridgeId)
                                    {
                                        SelectedBridgeId = SelectedJawID ?? string.Empty;
                                    }
                                }
                                else
                                {
                                    SelectedBridgeId = bridgeId ?? string.Empty;
                                }
                            }
                            else if (!isBridgeLike && !isCrownInBridge && info.isSelected.Value)  // in case of a crown unselect the bridgeId
                            {
                                // Selecting a standalone element clears the bridge selection.
                                SelectedBridgeId = string.Empty;
                            }

                            // handle the selected
                            if (info.isSelected.Value)
                            {
                                // Levels at or below undefined are treated like element level.
                                // Other levels leave SelectedElementId unchanged.
                                if ((info.m_eSelectionLevel <= SiESelectionLevel.SEL_LEVEL_UNDEFINED) ||
                                    (info.m_eSelectionLevel == SiESelectionLevel.SEL_LEVEL_ELEMENT))
                                {
                                    // keep in mind which element was selected at last
                                    SelectedElementId = info.m_sRestorationElementID;
                                }
                            }
                            else
                            {
                                // Deselection clears the IDs only when they still refer to this
                                // element.
                                if (SelectedElementId == info.m_sRestorationElementID)
                                {
                                    SelectedElementId = string.Empty;

                                    if (SelectedBridgeId == info.m_sRestorationElementID)
                                    {
                                        SelectedBridgeId = string.Empty;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The element is no longer in Items, as after a removal, so any selection
                        // that still points at it is cleared.
                        if (SelectedElementId == info.m_sRestorationElementID)
                        {
                            SelectedElementId = string.Empty;
                        }

                        if (SelectedBridgeId == info.m_sRestorationElementID)
                        {
                            SelectedBridgeId = string.Empty;
                            return;
                        }
                    }
                }
                else
                {
                    // A null info clears both selections; with an empty Items nothing changes at
                    // all.
                    SelectedBridgeId = string.Empty;
                    SelectedElementId = string.Empty;
                }
            }
        }

        protected override void OnItemUpdated(SiSRestorationElementSelectorInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemUpdated(info, itemModel);
            EvaluateSelection(info);
            SetSelectedBridgeSelectionLevel(info.m_sRestorationElementID);
            // Marks this rebuild as coming from an item update, which enables the shortcuts in
            // UpdateFluentLists.
            _isListUpdated = true;
            UpdateFluentLists();
        }

        protected override void OnItemRemoved(SiSRestorationElementSelectorInfo info, SiISelectionListItem itemModel)
        {
            // Unlike OnItemUpdated, _isListUpdated is not set, so a removal always rebuilds the
            // split lists unless multi-selection is active.
            base.OnItemRemoved(info, itemModel);
            EvaluateSelection(info);
            SetSelectedBridgeSelectionLevel(info.m_sRestorationElementID);
            UpdateFluentLists();
        }
        #endregion

        public string SelectedElementId
        {
            get { return selectedElementId; }
            set
            {
                if (selectedElementId != value)
                {
                    selectedElementId = value;

                    // During a list update the change also counts as a property update, so
                    // ListUpdateCompleted raises ModelUpdated.
                    if (isListUpdating)
                        this.isPropertyUpdated = true;

                    OnPropertyChanged("SelectedElementId");
                }
            }
        }

        #region Commands
        private void DoRestorationElementClicked(object sender, ExecutedRoutedEventArgs e)
        {

            if (sender is SiCRestorationSelectorElementButton)
            {
                // Some notifications take precedence over selection. If one is active, not from
                // the HUD or milling subsystem, not saved for this element and not
                // confirm-disabled, the click only opens its dialog and no selection is sent.
                var resElement = (SiCRestorationSelectorElementButton) sender;

                // for elements with geometry or attention warning messages
                // no left mouse button only opens the confirmation panel
                // use more explicit command to trigger further actions
                if (
                    resElement.UserNotificationHelper != null &&
                    resElement.UserNotificationHelper.IsCurrentNotificationActive &&
                    resElement.UserNotificationHelper.CurrentNotificationEventArgs.Data != null &&
                    !resElement.UserNotificationHelper.CurrentNotificationEventArgs.Data.eSubsystem.Equals(
                        EUserNotificationSubsystem.US_HUD) &&
                    !resElement.UserNotificationHelper.CurrentNotificationEventArgs.Data.eSubsystem.Equals(
                        EUserNotificationSubsystem.US_MILLING) &&
                    !SiCUserMessageManager.Instance.SavedMessages.ContainsKey(resElement.RestorationElementId) &&
                    !resElement.UserNotificationHelper.CurrentNotificationEventArgs.Data.bConfirmDisabled
                )
                {
                    resElement.UserNotificationHelper.CurrentNotificationDialogVisible = true;
                }
                else
                {
                    // Starts a probe for the element change caused by this click. The using block
                    // disposes the ID builder once Begin has been called.
                    if (SiCAPIPerformanceProbe.IsPerformanceProbeEnabled)
                    {
                        var resID = resElement.RestorationElementId;
                        if (!string.IsNullOrEmpty(resID))
                        {
                            UserClickedElementId = resID;
                            using (var lPPId = new SiCPPIdAPI())
                            {
                                SiCAPIPerformanceProbe.Begin(lPPId.Grp("Interaction").Id("Change active element").RE(resID).ToString(), true);
                            }
                        }
                    }
                    
                    // Sends a single click on the dock bar target for this element, with tab
                    // change disallowed.
                    SiSMessageWFASelectionListData selectData = new SiSMessageWFASelectionListData()
                    {
                        selectionListKey = new SiCSelectionListKey(SiESelectionTarget.SEL_TARGET_DOCKBAR),
                        selectionClickType = SiESelectionClickType.SEL_CLICK_TYPE_SINGLE,
                        m_sRestorationElementID = resElement.RestorationElementId,
                        m_bIsAllowTabChange = false
                    };
                    SiCSelectionListManager.Instance.Send(selectData);
                }
            }
        }
        #endregion

        #region Protected Methods
        #endregion
        /// <summary>
        /// Filter for VisibleItems, FluentVisibleItems and HiddenItems; the exact complement of the
        /// ContainerItems filter.
        /// </summary>
        private bool IsVisibleItem(object o)
        {
            return !IsContainerElement(o);
        }

        /// <summary>
        /// Looks only in the fluent visible list and returns a BridgeID only for a child element.
        /// Example: child "E2" of "B1", with restorationsInProgress ["E3"] and "E3" another child
        /// of "B1" in the fluent list, returns "B1" with the milling flag true.
        /// </summary>
        public string GetParentRestorationID(string restorationID, List<string> restorationsInProgress, out bool isRestorationSelected, out bool parentRestorationHasAnotherRestorationInMilling)
        {
            // These defaults are what every null return reports.
            isRestorationSelected = false;
            parentRestorationHasAnotherRestorationInMilling = false;

            if (String.IsNullOrEmpty(restorationID))
            {
                return null;
            }

            // find restoration
            var restoration = _fluentVisibleItems.FirstOrDefault(item => restorationID.Equals(item.RestorationElementID));
            if (restoration == null)
            {
                return null;
            }

            // not restoration child
            if (String.IsNullOrEmpty(restoration.BridgeID))
            {
                return null;
            }

            // parent restoration
            if (restorationID.Equals(restoration.BridgeID))
            {
                return null;
            }

            // child restoration
            
            // add button selected
            isRestorationSelected = restoration.IsSelected;

            // wrong calculation state
            if (restorationsInProgress != null)
            {
                foreach (var restorationIDInProgress in restorationsInProgress)
                {
                    // Counts only other children of the same bridge that are in the fluent list;
                    // the bridge's own element and the queried element are excluded.
                    if (!restorationIDInProgress.Equals(restorationID) &&
                        _fluentVisibleItems.Any(item => restorationIDInProgress.Equals(item.RestorationElementID) && item.BridgeID == restoration.BridgeID && item.RestorationElementID != item.BridgeID)
                        )
                    {
                        parentRestorationHasAnotherRestorationInMilling = true;
                        break;
                    }
                }
            }

            return restoration.BridgeID;
        }

        #region Property IsFlyoutVisible

        private bool _isFlyoutVisible;
        /// <summary>
        /// For both IDs, an empty string rather than null means nothing is selected.
        /// </summary>
        private string selectedBridgeId = String.Empty;
        private string selectedElementId = String.Empty;

        public bool IsFlyoutVisible
        {
            get { return _isFlyoutVisible; }
            set
            {
                if (_isFlyoutVisible != value)
                {
                    _isFlyoutVisible = value;
                    OnPropertyChanged("IsFlyoutVisible");
                }
            }
        }

        #endregion // property IsFlyoutVisible

        #region Property ShowHiddenItemsBadge

        private bool _showHiddenItemsBadge;

        /// <summary>
        /// Recomputed in OnPropertyChanged whenever "HiddenItems" is raised.
        /// </summary>
        public bool ShowHiddenItemsBadge
        {
            get { return _showHiddenItemsBadge; }
            set
            {
                if (_showHiddenItemsBadge != value)
                {
                    _showHiddenItemsBadge = value;
                    OnPropertyChanged("ShowHiddenItemsBadge");
                }
            }
        }

        #endregion // property ShowHiddenItemsBadge
        
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            // The badge shows when any hidden item has status RESTORATION_DEFAULT,
            // RESTORATION_MILLING or RESTORATION_DONE_ACTIVE. The break leaves only the inner
            // loop, but the result is already decided.
            if (propertyName == "HiddenItems")
            {
                var showHiddenItemsBadge = false;

                foreach (CollectionViewGroup group in HiddenItems.Groups)
                {
                    foreach (var item in group.Items)
                    {
                        if (item is SiCRestorationElementSelectorInfoComparableViewModel item1 &&
                            (item1.ElementStatus == SiEDockBarElementStatus.RESTORATION_DEFAULT ||
                             item1.ElementStatus == SiEDockBarElementStatus.RESTORATION_MILLING ||
                             item1.ElementStatus == SiEDockBarElementStatus.RESTORATION_DONE_ACTIVE))
                        {
                            showHiddenItemsBadge = true;
                            break;
                        }
                    }
                }

                // The setter raises "ShowHiddenItemsBadge" only on change, and that name does not
                // re-enter this branch.
                ShowHiddenItemsBadge = showHiddenItemsBadge;
            }
        }
    }
}
