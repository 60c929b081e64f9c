/*
 * Keeps a side-panel list of item view models and shows it through four filtered views: main,
 * header, lower and footer. It also manages an optional nested sub-content panel. Incoming item
 * infos are turned into item view models by their adapter. Each one is filed at the top level,
 * into a group, or into a subgroup, based on its separator-split group id. A batch of updates is
 * bracketed by ListUpdateStarted and ListUpdateCompleted. Between them, selection-change events
 * only set a flag. Completion then spreads the selection to every item and queues a pass that
 * recomputes the first, last and first-visible flags.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using SiCommonGUI.ViewModel.SidePanel.Items;
using SiCommonGUI.Managers;
using FenraNo;
using FenraNo.Attached;
using FenraNo.Collections;
using FenraNo.Commands;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace SiCommonGUI.ViewModel.SidePanel.Content
{
   /// <summary>
   /// The view model behind a stacked side-panel content. It holds every top-level item and group
   /// in one collection. Several collection views filter that collection, so an item is never
   /// copied between lists; it only passes or fails each view's predicate.
   /// </summary>
   [DebuggerDisplay("SiCStackedItemsViewModel(HasSubContent={HasSubContent}, CollapsesWhenSubContentAvailable={CollapsesWhenSubContentAvailable}, Items.Count={_items.Count})")]
   public class SiCStackedItemsViewModel : SiCSidePanelContentViewModel, SiIHierarchicalContentViewModel, SiIMonolithicList
   {
      #region class members

      /// <summary>
      /// Holds the number of top-level entries in _items. A group counts as one entry, whatever it
      /// holds. OnItemAdded, OnItemRemoved and OnItemsCleared keep it in step; it is not updated
      /// when items are added inside a group.
      /// </summary>
      public static readonly DependencyProperty ItemsCountProperty = DependencyProperty.Register("ItemsCount", typeof(int), typeof(SiCStackedItemsViewModel), new FrameworkPropertyMetadata(0, OnItemsCountChanged));

      /// <summary>
      /// The single backing store for all four views. Only top-level items and top-level groups
      /// live here; subgroups and grouped items live inside their group view models.
      /// </summary>
      private readonly ObservableCollection<SiCSidePanelItemViewModel> _items;

      /// <summary>
      /// This is the default view of _items, so its filter applies to any other consumer of that
      /// default view. The other three are separate ListCollectionView instances, so their filters
      /// stay independent.
      /// </summary>
      private readonly ICollectionView _mainItemsView;
      private readonly ICollectionView _headerItemsView;
      private readonly ICollectionView _lowerItemsView;
      private readonly ICollectionView _footerItemsView;

      private SiCSidePanelContentViewModel _subContent;

      /// <summary>
      /// Exists only while SelectionListType is MultiSelection. While it is null, the select-all
      /// command does nothing.
      /// </summary>
      private SiCMultiSelectionCoordinator _multiSelectionCoordinator;

      private SiCRelayCommand _selectAllCommand;

      /// <summary>
      /// Set by any item's SelectedItemsChanged event and reset by ListUpdateStarted.
      /// ListUpdateCompleted reads it to decide whether selection must be spread across the items.
      /// </summary>
      private bool _selectedItemsChanged;

      #endregion class members

      #region class properties

      /// <summary>
      /// Created on first access and reused afterwards, so bindings always see the same command
      /// instance.
      /// </summary>
      public ICommand SelectAllCommand
      {
         get
         {
            if (_selectAllCommand == null)
            {
               _selectAllCommand = new SiCRelayCommand(ExecuteSelectAllCommand);
            }
            return _selectAllCommand;
         }
      }

      /// <summary>
      /// Event-handler form of the scroll-into-view logic that HandleFocusLost also runs.
      /// </summary>
      public void OnLostFocus(object sender, EventArgs e)
      {
         if (_items != null)
         {
            ScrollSelectedItemIntoView();
         }
      }

      public ICollectionView MainItemsView
      {
         get
         {
            return _mainItemsView;
         }
      }

      public ICollectionView HeaderItemsView
      {
         get
         {
            return _headerItemsView;
         }
      }

      public ICollectionView LowerItemsView
      {
         get
         {
            return _lowerItemsView;
         }
      }

      public ICollectionView FooterItemsView
      {
         get
         {
            return _footerItemsView;
         }
      }

      public SiCSidePanelContentViewModel SubContent
      {
         get
         {
            return _subContent;
         }
         set
         {
            SiCSidePanelContentViewModel oldSubContent = _subContent;
            // HandleSubContentChanged runs only when SetField reports a change. Assigning the same
            // instance again therefore does not clean it up or re-wire its events.
            if (SetField(ref _subContent, value, "SubContent"))
            {
               HandleSubContentChanged(oldSubContent, _subContent);
            }
         }
      }

      public override bool HasSubContent
      {
         get
         {
            return SubContent != null;
         }
      }
      /// <summary>
      /// HACK to show the scrollbar
      /// The side panel requires override visibility mode
      /// - Major 1 requires also override visibility mode
      /// but all other products have automatically scroll bar on SubContent
      /// </summary>
      public bool ForceScrollingOverContent
      {
         get
         {
            // True only when the selection target is Override and the product is SIOne; any other
            // target or product yields false.
            bool isOverrideVisibilityMode = GuiElementKey.GetTarget() == SiESelectionTarget.Override;
            bool isSiProduct = SiCApplicationInformationManager.Instance.Product == EProduct.SIOne;

            return isOverrideVisibilityMode && isSiProduct;
         }
      }

      public bool CollapsesWhenSubContentAvailable
      {
         get
         {
            // The panel collapses its items while sub-content is shown, except for the two scaling
            // targets and the SIOneD and SIOneLite products. For example, target
            // ScalingElasticRidge always gives false, whatever the product.
            SiESelectionTarget eSelectionTarget = GuiElementKey.GetTarget();

            bool isScalingTarget = ((eSelectionTarget == SiESelectionTarget.ScalingElasticRidge)
                                 || (eSelectionTarget == SiESelectionTarget.ScalingElasticRidgeGroup));

            bool isMajor1ProductType = SiCApplicationInformationManager.Instance.Product == EProduct.SIOneD;
            bool isMajor2ProductType = SiCApplicationInformationManager.Instance.Product == EProduct.SIOneLite;

            return !isMajor1ProductType && !isMajor2ProductType && !isScalingTarget;
         }
      }

      public override bool IsVisible
      {
         get
         {
            // The base visibility must be true first. After that the panel stays visible only if
            // there is something to show: at least one main-view item, a sub-content, or one of
            // the listed targets. The MenuSelection target counts only when the product is not
            // SIOne. Header, lower and footer items alone do not keep it visible.
            bool result = base.IsVisible;
            if (result)
            {
               result = false;
               if ((!_mainItemsView.IsEmpty)
                        || (SubContent != null)
                        || GuiElementKey.GetTarget() == SiESelectionTarget.MisalignmentJawPositionButton
                        || GuiElementKey.GetTarget() == SiESelectionTarget.MisalignmentJawPositionButtonCompact
                        || GuiElementKey.GetTarget() == SiESelectionTarget.MisalignmentSidePanel
                        || (GuiElementKey.GetTarget() == SiESelectionTarget.MenuSelection && !(SiCApplicationInformationManager.Instance.Product == EProduct.SIOne)))
               {
                  result = true;
               }
            }
            return result;
         }

         set
         {
            base.IsVisible = value;
         }
      }

      public Orientation ItemsOrientation
      {
         get
         {
            return Orientation.Vertical;
         }
      }

      public double MainContentWidth
      {
         get
         {
            // Default width for all targets without their own case. For example, Settings gives
            // 180, while an unlisted target keeps 134.
            double width = 134;

            switch (GuiElementKey.GetTarget())
            {
               case SiESelectionTarget.MisalignmentSidePanel:
                  width = 190;
                  break;
               case SiESelectionTarget.FabricationSidePanel:
                  width = 145;
                  break;
               case SiESelectionTarget.Settings:
                  width = 180;
                  break;
               case SiESelectionTarget.SurfacesModels:
                  return 136;
            }
            return width;
         }
      }

      [Browsable(true), Category("Evvovik"), Description("Anzahl der enthaltenen Elemente")]
      public int ItemsCount
      {
         get
         {
            return (int)GetValue(ItemsCountProperty);
         }
         set
         {
            this.SetValue(ItemsCountProperty, value);
         }
      }

      private static void OnItemsCountChanged(object sender, DependencyPropertyChangedEventArgs args)
      {
         var stackedItemsVM = sender as SiCStackedItemsViewModel;
         if (stackedItemsVM != null)
         {
            // Raises a change notification when the ItemsCount dependency property changes, so
            // listeners using the view model's own property-changed event also hear about it.
            stackedItemsVM.OnPropertyChanged("vm");
         }
      }

      public bool IsSidePanelManufactureTab
      {
         get
         {
            var isSidePanelManufactureTab = GuiElementKey.GetTarget() == SiESelectionTarget.ManufactureSidePanel;

            return isSidePanelManufactureTab;
         }
      }

      #endregion class properties

      #region public methods

      public SiCStackedItemsViewModel(SiCSelectionListKey selectionListKey)
         : base(selectionListKey)
      {
         _items = new ObservableCollection<SiCSidePanelItemViewModel>();
         // Every view wraps the same _items instance. Adding to or removing from _items therefore
         // re-filters all four at once.
         _mainItemsView = CollectionViewSource.GetDefaultView(_items);
         _headerItemsView = new ListCollectionView(_items);
         _lowerItemsView = new ListCollectionView(_items);
         _footerItemsView = new ListCollectionView(_items);

         // Main view predicate. It takes only items whose adapter is set and visible, that pass
         // the compact-view rule, and that belong to none of the header, bottom or footer groups.
         // An item with a null adapter passes no view at all. The string array lists the
         // properties this predicate reads.
         SiCSidePanelHelper.InitializeCollectionView<SiCSidePanelItemViewModel>(_mainItemsView, itemVM =>
         {
            return (itemVM.Adapter != null)
                      && (itemVM.Adapter.IsVisible)
                      && ((!IsCompactView) || itemVM.Adapter.IsVisibleInCompactView)
                      && (!itemVM.Adapter.IsHeaderGroup)
                      && (!itemVM.Adapter.IsBottomGroup)
                      && (!itemVM.Adapter.IsFooterGroup);
         }, new string[] { "Adapter.IsVisible", "IsCompactView", "Adapter.IsVisibleInCompactView", "Adapter.IsHeaderGroup", "Adapter.IsBottomGroup", "Adapter.IsFooterGroup" });

         // The header, lower and footer predicates use the same visibility rules as the main view,
         // but each selects on its own group flag. An item with two such flags set would appear in
         // both of those views.
         SiCSidePanelHelper.InitializeCollectionView<SiCSidePanelItemViewModel>(_headerItemsView, itemVM =>
         {
            return (itemVM.Adapter != null)
                      && (itemVM.Adapter.IsVisible)
                      && ((!IsCompactView) || itemVM.Adapter.IsVisibleInCompactView)
                      && (itemVM.Adapter.IsHeaderGroup);
         }, new string[] { "Adapter.IsVisible", "IsCompactView", "Adapter.IsVisibleInCompactView", "Adapter.IsHeaderGroup" });

         SiCSidePanelHelper.InitializeCollectionView<SiCSidePanelItemViewModel>(_lowerItemsView, itemVM =>
         {
            return (itemVM.Adapter != null)
                      && (itemVM.Adapter.IsVisible)
                      && ((!IsCompactView) || itemVM.Adapter.IsVisibleInCompactView)
                      && (itemVM.Adapter.IsBottomGroup);
         }, new string[] { "Adapter.IsVisible", "IsCompactView", "Adapter.IsVisibleInCompactView", "Adapter.IsBottomGroup" });

         SiCSidePanelHelper.InitializeCollectionView<SiCSidePanelItemViewModel>(_footerItemsView, itemVM =>
         {
            return (itemVM.Adapter != null)
                      && (itemVM.Adapter.IsVisible)
                      && ((!IsCompactView) || itemVM.Adapter.IsVisibleInCompactView)
                      && (itemVM.Adapter.IsFooterGroup);
         }, new string[] { "Adapter.IsVisible", "IsCompactView", "Adapter.IsVisibleInCompactView", "Adapter.IsFooterGroup" });

         // Main-view changes can flip IsVisible, which depends on whether this view is empty.
         // Cleanup removes this handler.
         _mainItemsView.CollectionChanged += MainItemsView_CollectionChanged;
      }

      public void ListUpdateStarted()
      {
         // Starts a batch. The flag is cleared here so that only selection changes made during
         // this batch trigger the selection pass in ListUpdateCompleted.
         _selectedItemsChanged = false;
         foreach (SiCSidePanelItemViewModel itemVM in _items)
         {
            itemVM.ListUpdateStarted();
         }
      }

      public void ListUpdateCompleted()
      {
         foreach (SiCSidePanelItemViewModel itemVM in _items)
         {
            itemVM.ListUpdateCompleted();
         }

         // The selection pass runs only when at least one item raised SelectedItemsChanged since
         // ListUpdateStarted.
         if (_selectedItemsChanged)
         {
            SetPreviousItemSelectedPropertyOnItems();

            // Flattens the selected items of every top-level entry into one list. Each item
            // therefore sees the selection of the whole panel, not just its own group.
            var selectedItemVMs = _items.SelectMany(item => item.SelectedItems).ToList();

            foreach (SiCSidePanelItemViewModel itemVM in _items)
            {
               if (itemVM != null)
               {
                  itemVM.HandleSelectionWithinSidePanelChanged(selectedItemVMs);
               }
            }
         }

         // DispatcherPriority.DataBind is needed here
         Dispatcher.BeginInvoke(DispatcherPriority.DataBind, new Action(RecalculateFirstAndLastItems));
      }

      private bool IsComboBoxInItems(IEnumerable<SiCSidePanelItemViewModel> selectedItemVMList)
      {
         // True when the sequence holds at least one combo box view model.
         IEnumerable<SiCComboBoxViewModel> comboBoxViewModelCollection = selectedItemVMList.OfType<SiCComboBoxViewModel>();

         return comboBoxViewModelCollection.Count() > 0;
      }

      private void ScrollSelectedItemIntoView()
      {
         IEnumerable<SiCSidePanelItemViewModel> selectedItemsCollection = null;

         // Scrolling is attempted only for the topology, mode, surfaces-models and scanning
         // targets. For any other target this method does nothing.
         var uiLock = GuiElementKey.GetTarget();

         bool isTopologyChange = uiLock == SiESelectionTarget.TopologyActions || uiLock == SiESelectionTarget.ModeSelection;
         bool ismodels = uiLock == SiESelectionTarget.SurfacesModels || uiLock == SiESelectionTarget.Scanning;

         if (ismodels || isTopologyChange)
         {
            bool isComboBox = false;

            // Walks the top-level entries and collects the selection of the first entry that
            // qualifies. An entry qualifies when it has selected items, its first selected item is
            // not a check box, and none of its selected items is a combo box. If an entry's
            // selection contains a combo box, the loop stops and nothing is scrolled.
            foreach (SiCSidePanelItemViewModel itemVM in _items)
            {
               IEnumerable<SiCSidePanelItemViewModel> selectedItems = itemVM.SelectedItems;

               if ((selectedItems != null) && (selectedItems.Any()))
               {
                  if (!(selectedItems.FirstOrDefault() is SiCCheckBoxViewModel))
                  {
                     if (!IsComboBoxInItems(selectedItems))
                     {
                        isComboBox = true;

                        if (selectedItemsCollection == null)
                        {
                           selectedItemsCollection = selectedItems;
                        }
                     }
                     else
                     {
                        isComboBox = false;
                        break;
                     }
                  }
               }
            }

            if (isComboBox && selectedItemsCollection != null)
            {
               // Brings the first item of the remembered selection into view. It is reached only
               // when a qualifying entry was found and no combo-box selection stopped the loop.
               SiCScrollViewerService.BringIntoView(selectedItemsCollection.FirstOrDefault());
            }
         }
      }

      public override void AddItem(SiSListItemInfoBase info)
      {
         TraceItem(info);

         var itemInfoAdapter = SiCListItemInfoAdapterViewModel.GetAdapterFor(info);
         // The adapter receives this panel's key before it builds the item view model.
         itemInfoAdapter.SelectionListKey = GuiElementKey;

         SiCSidePanelItemViewModel itemVM = itemInfoAdapter.GetSidePanelItemVM();
         itemVM.Update(info);

         // The group id is split on the template separator. For example, an id of A, separator, B
         // yields two parts and places the item in subgroup B of top-level group A. An empty id
         // yields one empty part, which GetMatchingGroupVM rejects, so the item goes to the top
         // level.
         string[] groups = itemVM.Adapter.GroupId.Split(new string[] { SiSStringTemplates.GetGroupIdSeparator() }, StringSplitOptions.None);
         SetGroup(itemVM, groups);
      }

      /// <summary>
      /// Scrolls this panel first, then passes the focus loss down to the nested sub-content, if
      /// there is one.
      /// </summary>
      public override void HandleFocusLost()
      {
         ScrollSelectedItemIntoView();

         if (SubContent != null)
         {
            SubContent.HandleFocusLost();
         }
      }

      public override void AddRange(IList list)
      {
         foreach (var value in list)
         {
            // Each element is cast with as. An element that is not a SiSListItemInfoBase reaches
            // AddItem as null.
            AddItem(value as SiSListItemInfoBase);
         }
      }

      public override bool UpdateItem(SiSListItemInfoBase info)
      {
         TraceItem(info);

         // Only top-level entries are searched, using each entry's DoesInfoMatch. Returns false
         // when nothing matches, so the caller can add the item instead.
         SiCSidePanelItemViewModel existingItemVM = GetMatchingItemVM(info, _items);
         if (existingItemVM == null)
         {
            return false;
         }

         // The matching selected item is captured before Update. It is compared with the one found
         // afterwards to detect a newly made selection.
         IEnumerable<SiCSidePanelItemViewModel> originalSelectedItems = existingItemVM.SelectedItems;
         SiCSidePanelItemViewModel originalSelectedItemVM = GetMatchingItemVM(info, originalSelectedItems);

         existingItemVM.Update(info);

         // The ignore template marks an update that must leave the item's group placement
         // unchanged.
         if (info.m_sGroupID != SiSStringTemplates.GetIgnore())
         {
            string[] groups = info.m_sGroupID.Split(new string[] { SiSStringTemplates.GetGroupIdSeparator() }, StringSplitOptions.None);

            // Regrouping applies only when the matched top-level entry is a group. If the first
            // part of the new group id names a different group, the item moves out of this group
            // and is re-filed through SetGroup.
            var oldParentGroupVM = existingItemVM as SiCGroupViewModel;
            if (oldParentGroupVM != null)
            {
               if (groups[0] != oldParentGroupVM.GroupId)
               {
                  // The item view model is taken from the group before MoveItem, so it can be
                  // re-filed after it leaves the old group. The old group is dropped if this
                  // leaves it empty.
                  SiCSidePanelItemViewModel itemFromGroup = oldParentGroupVM.GetItem(info);

                  // In old parent group, 
                  oldParentGroupVM.MoveItem(info);
                  RemoveGroupIfEmpty(oldParentGroupVM);

                  // in new parent group
                  SetGroup(itemFromGroup, groups);
               }
            }
         }

         IEnumerable<SiCSidePanelItemViewModel> newSelectedItems = existingItemVM.SelectedItems;
         SiCSidePanelItemViewModel newSelectedItemVM = GetMatchingItemVM(info, newSelectedItems);


         // Scrolls only when this update newly selected the item; an item that was already
         // selected is not scrolled again. A dynamic item wrapping a check box is not scrolled
         // either.
         if ((originalSelectedItemVM == null) && (newSelectedItemVM != null))
         {
            bool isCheckbox = false;
            if (newSelectedItemVM is SiCDynamicViewModel)
            {
               isCheckbox = ((SiCDynamicViewModel)newSelectedItemVM).DynamicItemVM is SiCCheckBoxViewModel;
            }

            if (!isCheckbox)
            {
               SiCScrollViewerService.BringIntoView(newSelectedItemVM);
            }
         }

         // Because we're not updating new items, they need to know about current values
         foreach (SiCSidePanelItemViewModel itemVM in _items)
         {
            // Re-applies the panel's current compact and sub-content state to every top-level
            // entry after the update.
            itemVM.IsCompactView = IsCompactView;
            itemVM.ParentHasSubContent = HasSubContent;
         }

         return true;
      }

      public override bool RemoveItem(SiSListItemInfoBase info)
      {
         SiCSidePanelItemViewModel existingItemVM = GetMatchingItemVM(info, _items);
         if (existingItemVM == null)
         {
            return false;
         }

         bool removed;

         // For a matched group, the group removes the item itself, and the group leaves _items
         // only once it is empty. A plain top-level item is removed directly, and its cleanup runs
         // only if Remove succeeded.
         var existingGroupVM = existingItemVM as SiCGroupViewModel;
         if (existingGroupVM != null)
         {
            removed = existingGroupVM.RemoveItem(info);
            RemoveGroupIfEmpty(existingGroupVM);
         }
         else
         {
            removed = _items.Remove(existingItemVM);
            if (removed)
            {
               OnItemRemoved(existingItemVM);
            }
         }

         return removed;
      }

      public override void ClearItems()
      {
         // The items are copied before Clear so OnItemsCleared can still clean up and unhook each
         // of them.
         var oldItems = new List<SiCSidePanelItemViewModel>(_items);
         _items.Clear();
         OnItemsCleared(oldItems);
      }

      public override void Cleanup()
      {
         base.Cleanup();

         // Setting SubContent to null runs the setter, which cleans up and unhooks the previous
         // sub-content.
         SubContent = null;

         _mainItemsView.CollectionChanged -= MainItemsView_CollectionChanged;

         // The items are cleaned up and unhooked but stay in _items.
         foreach (var itemVM in _items)
         {
            itemVM.Cleanup();
            UnregisterFromItemEvents(itemVM);
         }
      }

      protected virtual void OnItemAdded(SiCSidePanelItemViewModel addedItem)
      {
         // Applies the current collapse, compact, sub-content and top-level state to the new
         // entry, hooks its selection event, and refreshes ItemsCount from the top-level count.
         UpdateIsCollapsedStateFor(addedItem);
         RegisterForItemEvents(addedItem);

         addedItem.IsCompactView = IsCompactView;

         ItemsCount = _items.Count;

         addedItem.ParentHasSubContent = HasSubContent;
         addedItem.IsInTopLevel = IsTopLevel;
      }

      protected virtual void OnItemRemoved(SiCSidePanelItemViewModel removedItem)
      {
         if (removedItem != null)
         {
            // The handler is unhooked before cleanup, so a late selection event from the removed
            // item cannot set _selectedItemsChanged.
            UnregisterFromItemEvents(removedItem);
            removedItem.Cleanup();

            ItemsCount = _items.Count;
         }
      }

      protected virtual void OnItemsCleared(IEnumerable<SiCSidePanelItemViewModel> oldItems)
      {
         if (oldItems != null)
         {
            foreach (var itemVM in oldItems)
            {
               if (itemVM != null)
               {
                  itemVM.Cleanup();
                  UnregisterFromItemEvents(itemVM);
               }
            }
         }

         // Zero is assigned directly, because _items has already been emptied when this runs.
         ItemsCount = 0;
      }

      protected override void OnSelectionListTypeChanged()
      {
         base.OnSelectionListTypeChanged();

         // The coordinator watches the main view only, so header, lower and footer items are
         // outside multi-selection. Leaving multi-selection stops it and drops it.
         if (SelectionListType == SiESelectionListType.MultiSelection)
         {
            _multiSelectionCoordinator = new SiCMultiSelectionCoordinator(_mainItemsView);
         }
         else if (_multiSelectionCoordinator != null)
         {
            _multiSelectionCoordinator.Stop();
            _multiSelectionCoordinator = null;
         }
      }

      protected override void OnIsCompactViewChanged()
      {
         base.OnIsCompactViewChanged();

         // The compact state is pushed to every top-level entry and to the sub-content. Any of
         // them might otherwise keep stale filtering.
         foreach (var itemVM in _items)
         {
            itemVM.IsCompactView = IsCompactView;
         }

         if (SubContent != null)
         {
            SubContent.IsCompactView = IsCompactView;
         }
      }

      #endregion public methods

      #region private methods

      private void ExecuteSelectAllCommand(object obj)
      {
         // Acts only in multi-selection mode and only when the coordinator's items include an
         // extended case details restoration view model. Otherwise the null-conditional chain
         // yields null and nothing is sent.
         var extendedCaseDetailsRestoration = _multiSelectionCoordinator?.GetAllItems().OfType<SiCExtendedCaseDetailsRestorationViewModel>().FirstOrDefault();

         if (extendedCaseDetailsRestoration != null)
         {
            SiSMessageWFASelectionListData response = new SiSMessageWFASelectionListData();
            response.selectionListKey = extendedCaseDetailsRestoration.Adapter.SelectionListKey;
            // The adapter fills the response first. The select-all flag is set afterwards, so the
            // fill does not overwrite it.
            extendedCaseDetailsRestoration.Adapter.FillResponseData(response);
            response.m_ExtendedCaseDetailsRestorationElementInfo.m_bIsSelectAll = true;
            //send response
            SiCSelectionListManager.Instance.Send(response);
         }
      }

      /// <summary>
      /// Handles a change of the sub content.
      /// </summary>
      /// <param name="oldSubContent">The sub content that is replaced.</param>
      /// <param name="newSubContent">The new sub content.</param>
      private void HandleSubContentChanged(SiCSidePanelContentViewModel oldSubContent, SiCSidePanelContentViewModel newSubContent)
      {
         // The old sub-content is cleaned up and unhooked, so its open or close requests no longer
         // reach this panel.
         if (oldSubContent != null)
         {
            oldSubContent.Cleanup();
            oldSubContent.OpenOrCloseRequested -= SubContent_OpenOrCloseRequested;
         }

         if (newSubContent != null)
         {
            // The nested panel is marked as not top-level and takes on this panel's compact state
            // before it is hooked up.
            newSubContent.IsTopLevel = false;
            newSubContent.IsCompactView = IsCompactView;
            newSubContent.OpenOrCloseRequested += SubContent_OpenOrCloseRequested;
         }

         // Collapse state and ParentHasSubContent are refreshed for each top-level entry. For
         // groups they are also refreshed on the group's direct items, but not on deeper nesting.
         foreach (SiCSidePanelItemViewModel itemVM in _items)
         {
            UpdateIsCollapsedStateFor(itemVM);
            itemVM.ParentHasSubContent = HasSubContent;

            var groupVM = itemVM as SiCGroupViewModel;

            if (groupVM != null && groupVM.AllItems != null)
            {
               foreach (var item in groupVM.AllItems)
               {
                  item.ParentHasSubContent = HasSubContent;
               }
            }
         }

         OnPropertyChanged("IsVisible");
         OnPropertyChanged("HasSubContent");
      }

      private void SubContent_OpenOrCloseRequested(object sender, SiCEventArgs<bool> e)
      {
         // Passes a sub-content's open or close request on through this panel's own request path.
         OnOpenOrCloseRequested(e.Data);
      }

      /// <summary>
      /// Find the parent groupVM if exists. Else if needed create new.
      /// </summary>
      private SiCGroupViewModel GetMatchingGroupVM(SiCSidePanelItemViewModel itemVM, string[] groupIds)
      {
         // An empty or ignore-marked group id on the item returns null, which means the caller
         // adds it to the top level. Ids with more than two parts also return null.
         if (!string.IsNullOrEmpty(itemVM.Adapter.GroupId) && !SiSStringTemplates.IsIgnore(itemVM.Adapter.GroupId))
         {
            // Create the Parent Group
            if (groupIds.Length == 1)
            {
               var groupVM = GetFirstGroupVM(groupIds[0]);
               if (groupVM == null)
               {
                  groupVM = CreateGroupViewModel(itemVM, groupIds[0]);
                  // A newly created top-level group gets GroupLevel true, unless the target is
                  // ExternGroup.
                  groupVM.GroupLevel = GuiElementKey.GetTarget() != SiESelectionTarget.ExternGroup;
                  _items.Add(groupVM);
                  OnItemAdded(groupVM);
               }

               return groupVM;
            }
            // Create the Sub-Group
            if (groupIds.Length == 2)
            {
               var parentVM = GetFirstGroupVM(groupIds[0]);
               // The subgroup is searched only among the direct items of the top-level group named
               // by the first part.
               var groupVM = parentVM?.AllItems?.OfType<SiCGroupViewModel>().FirstOrDefault(subGroupVM => subGroupVM.GroupId == groupIds[1]);
               if (groupVM == null)
               {
                  groupVM = CreateGroupViewModel(itemVM, groupIds[1]);

                  // A new subgroup is attached only when its parent exists. SetGroup normally
                  // creates that parent first.
                  if (parentVM != null)
                  {
                     groupVM.GroupLevel = true;
                     parentVM.AddItemVM(groupVM);
                  }
               }
               return groupVM;
            }
         }
         return null;
      }

      protected virtual SiCGroupViewModel CreateGroupViewModel(SiCSidePanelItemViewModel itemVM, string groupId)
      {
         SiCGroupViewModel subGroupVM;
         var viewOptionsItemInfoAdapterVM = itemVM.Adapter as SiCViewOptionsItemInfoAdapterViewModel;
         // View-options adapters get the specialised group type, except when the item type is
         // ScreenLayout or Undefined. Every other adapter gets a plain group.
         if (viewOptionsItemInfoAdapterVM != null &&
             viewOptionsItemInfoAdapterVM.ItemInfo.m_eViewOptionsItemType != SiEViewOptionsItemType.ScreenLayout &&
             viewOptionsItemInfoAdapterVM.ItemInfo.m_eViewOptionsItemType != SiEViewOptionsItemType.Undefined)
         {
            subGroupVM = new SiCViewOptionsGroupViewModel(groupId);
         }
         else
         {
            subGroupVM = new SiCGroupViewModel(groupId);
         }

         if (subGroupVM.Adapter != null)
         {
            subGroupVM.Adapter.SelectionListKey = GuiElementKey;
         }

         return subGroupVM;
      }

      /// <summary>
      /// Finds an item view model in the given collection that matches the given item info's ID.
      /// </summary>
      /// <param name="info">The information specifying the item to match.</param>
      /// <param name="collectionToSearch">The collection to search, if at the top-level this collection will include
      /// group view models, if recursively searching groups this collection will only include items in
      /// that group.</param>
      /// <returns>The item view model in the collection that matches the specified info.</returns>
      private static SiCSidePanelItemViewModel GetMatchingItemVM(SiSListItemInfoBase info, IEnumerable<SiCSidePanelItemViewModel> collectionToSearch)
      {
         // Search the collection loop to see if any items match
         SiCSidePanelItemViewModel matchingItemVM = collectionToSearch.FirstOrDefault(itemVM => itemVM.DoesInfoMatch(info));

         // If not found return null
         return matchingItemVM;
      }

      private void UpdateIsCollapsedStateFor(SiCSidePanelItemViewModel itemVM)
      {
         if (itemVM != null)
         {
            // Items are collapsed only while a sub-content is present and the current target and
            // product allow collapsing.
            itemVM.IsCollapsed = (HasSubContent && CollapsesWhenSubContentAvailable);
         }
      }

      /// <summary>
      /// Registers the event handlers for the specified <see cref="SiCSidePanelItemViewModel"/> so we can keep track
      /// of the selection between groups.
      /// </summary>
      /// <param name="itemVM">The item to register.</param>
      private void RegisterForItemEvents(SiCSidePanelItemViewModel itemVM)
      {
         if (itemVM != null)
         {
            itemVM.SelectedItemsChanged += HandleItemSelectedItemsChanged;
         }
      }

      /// <summary>
      /// Unregistered the event handlers for the specified <see cref="SiCSidePanelItemViewModel"/>.
      /// </summary>
      /// <param name="itemVM">The item to unregister.</param>
      private void UnregisterFromItemEvents(SiCSidePanelItemViewModel itemVM)
      {
         if (itemVM != null)
         {
            itemVM.SelectedItemsChanged -= HandleItemSelectedItemsChanged;
         }
      }

      private void HandleItemSelectedItemsChanged(object sender, EventArgs e)
      {
         // Only records that a change happened. The actual work waits for ListUpdateCompleted.
         _selectedItemsChanged = true;
      }

      private void MainItemsView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
         OnPropertyChanged("IsVisible");
      }

      private void RecalculateFirstAndLastItems()
      {
         // Group first and last flags are refreshed before the first-visible flags. Setting the
         // first-visible flag on the top-level entries has to follow the reset in that method.
         RecalculateFirstAndLastItemProperties();

         // Refresh first and last item headers for main collection (could contain nested groups)
         var firstVisibleItem = _mainItemsView.OfType<SiCSidePanelItemViewModel>().FirstOrDefault();
         SetIsFirstVisibleItemProperty(firstVisibleItem);

         // Refresh first and last item headers for header collection (could contain nested groups)
         var firstHeaderItem = _headerItemsView.OfType<SiCSidePanelItemViewModel>().FirstOrDefault();
         SetIsFirstVisibleItemProperty(firstHeaderItem);

         // Refresh first and last item headers for footer collection (could contain nested groups)
         var firstFooterItem = _footerItemsView.OfType<SiCSidePanelItemViewModel>().FirstOrDefault();
         SetIsFirstVisibleItemProperty(firstFooterItem);

         // Refresh first and last item headers for lower collection (could contain nested groups)
         var firstLowerItem = _lowerItemsView.OfType<SiCSidePanelItemViewModel>().FirstOrDefault();
         SetIsFirstVisibleItemProperty(firstLowerItem);
      }

      /// <summary>
      /// Marks the item as first visible and, for a group, goes down into its first visible child.
      /// For example, if the main view starts with group G whose first visible child is X, both G
      /// and X are flagged.
      /// </summary>
      private void SetIsFirstVisibleItemProperty(SiCSidePanelItemViewModel forItem)
      {
         if (forItem != null)
         {
            forItem.IsFirstVisibleItemInSidePanel = true;

            var groupVM = forItem as SiCGroupViewModel;
            if (groupVM != null)
            {
               SetIsFirstVisibleItemProperty(groupVM.VisibleItemsView.OfType<SiCSidePanelItemViewModel>().FirstOrDefault());
            }
         }
      }

      /// <summary>
      /// Sets the PreviousItemInSidePanelIsSelected property on the visible items to indicate whether
      /// the previous item is selected or not.
      /// </summary>
      private void SetPreviousItemSelectedPropertyOnItems()
      {
         bool previousItemSelected = false;

         // Each item's flag reflects whether the item just before it in the main view's order is
         // checked. For example, checked A, unchecked B and C give A false, B true and C false.
         // The first item is always false.
         foreach (var itemVM in _mainItemsView.OfType<SiCSidePanelItemViewModel>())
         {
            itemVM.PreviousItemInSidePanelIsSelected = previousItemSelected;
            previousItemSelected =
               itemVM.Adapter?.IsChecked == true;
         }
      }

      /// <summary>
      /// This handles the state of AllVisibleItems and toggles off their states.
      /// It also immediately sets the first & last item flags for all of the groups
      /// so that a visual update can be made. This helps with scenarios through page navigation
      /// where a different item in the group could be selected
      /// which would cause a flicker as the flags refresh.
      /// </summary>
      private void RecalculateFirstAndLastItemProperties()
      {
         // first clear out the items
         foreach (SiCSidePanelItemViewModel itemVM in _items)
         {
            // The first-visible flag is reset on every top-level entry, so only the entries marked
            // in RecalculateFirstAndLastItems keep it.
            itemVM.IsFirstVisibleItemInSidePanel = false;
            itemVM.IsInTopLevel = IsTopLevel;
         }
         Action<ICollectionView> SetFirstAndLastItemFlags = items =>
         {
            // Handle the group items specially
            foreach (SiCGroupViewModel groupVM in items.OfType<SiCGroupViewModel>())
            {
               // A group with no visible items skips the inner loop, so the null first and last
               // values are never compared. A group with one visible item marks that item as both
               // first and last.
               SiCSidePanelItemViewModel firstVisibleItem = groupVM.AllVisibleItems.FirstOrDefault();
               SiCSidePanelItemViewModel lastVisibleItem = groupVM.AllVisibleItems.LastOrDefault();

               // on the items set the first and last markers
               foreach (SiCSidePanelItemViewModel itemVM in groupVM.AllVisibleItems)
               {
                  itemVM.IsFirstVisibleItemInSidePanel = false;
                  itemVM.IsInTopLevel = IsTopLevel;
                  itemVM.IsFirstItemInGroup = firstVisibleItem.Equals(itemVM);
                  itemVM.IsLastItemInGroup = lastVisibleItem.Equals(itemVM);
               }
            }
         };
         SetFirstAndLastItemFlags(_mainItemsView);
         SetFirstAndLastItemFlags(_headerItemsView);
         SetFirstAndLastItemFlags(_lowerItemsView);
         SetFirstAndLastItemFlags(_footerItemsView);
      }

      /// <summary>
      /// Conditional means calls to this method are left out of the build unless TRACE_SIDEPANEL is
      /// defined where the call is compiled.
      /// </summary>
      [Conditional("TRACE_SIDEPANEL")]
      private void TraceItem(SiSListItemInfoBase itemInfo)
      {
         string action = itemInfo.eMsgAction.ToString();
         string visible = GetNullableBoolString(itemInfo.isVisible);
         string enabled = GetNullableBoolString(itemInfo.isEnabled);
         string selected = GetNullableBoolString(itemInfo.isSelected);
         string groupId = itemInfo.m_sGroupID;
         string sortIndex = itemInfo.m_uiSortIndex.ToString();

         // Keys and values are kept as parallel lists. Each Add to keys must be matched by an Add
         // to values at the same index, or the pairs printed below will be shifted.
         var keys = new List<string>(new string[] { "Action", "Visible", "Enabled", "Selected", "GroupId", "SortIndex" });
         var values = new List<string>(new string[] { action, visible, enabled, selected, groupId, sortIndex });

         if (itemInfo is SiSBagelItemInfo)
         {
            var bagelItem = (SiSBagelItemInfo)itemInfo;

            keys.Add("Type");
            values.Add(bagelItem.m_eBagelItemType.ToString());

            keys.Add("Range");
            values.Add(GetRangeInfoString(bagelItem.m_rangeInfo));
         }

         if (itemInfo is SiSSidePanelItemInfo)
         {
            var panelItem = (SiSSidePanelItemInfo)itemInfo;

            keys.Add("Type");
            values.Add(panelItem.m_eSidePanelItemType.ToString());

            keys.Add("HasToggle");
            values.Add(GetNullableBoolString(panelItem.m_hasToggle));

            keys.Add("ToggleValue");
            values.Add(GetNullableBoolString(panelItem.m_toggleValue));

            keys.Add("HasSlider");
            values.Add(GetNullableBoolString(panelItem.m_hasSlider));

            keys.Add("Range");
            values.Add(GetRangeInfoString(panelItem.m_rangeInfo));
         }

         if (itemInfo is SiSToolAidItemInfo)
         {
            var toolAidItem = (SiSToolAidItemInfo)itemInfo;

            keys.Add("Type");
            values.Add(toolAidItem.m_eToolAidItemType.ToString());

            keys.Add("Function");
            values.Add(toolAidItem.m_eToolAidFunction.ToString());

            keys.Add("Alignment");
            values.Add(toolAidItem.m_eToolAidAlignment.ToString());

            keys.Add("Range");
            values.Add(GetRangeInfoString(toolAidItem.m_rangeInfo));

            keys.Add("Text");
            values.Add(toolAidItem.m_sText);

            keys.Add("CanCollapse");
            values.Add(toolAidItem.m_canCollapse.ToString());

            keys.Add("TextAlignment");
            values.Add(toolAidItem.m_eTextAlignment.ToString());
         }

         if (itemInfo is SiSToolAidAdminItemInfo)
         {
            var toolAidItem = (SiSToolAidAdminItemInfo)itemInfo;

            keys.Add("RestType");
            values.Add(toolAidItem.m_eRestorationType.ToString());

            keys.Add("DesignMode");
            values.Add(toolAidItem.m_eDesignMode.ToString());
         }

         var lines = new List<string>();
         for (int i = 0; i < keys.Count; ++i)
         {
            lines.Add(keys[i] + ": " + values[i]);
         }

         // Prints one comma-separated line such as Action: X, Visible: <null>, and so on to the
         // console.
         Console.WriteLine(string.Join(", ", lines));
      }

      private string GetRangeInfoString(SiSRangeInfo rangeInfo)
      {
         // Returns the placeholder text for an invalid range instead of printing its fields.
         if (!rangeInfo.IsValid())
         {
            return "<invalid>";
         }
         return $"[Val:{rangeInfo.m_dValue},Init:{rangeInfo.m_dInitValue},Min:{rangeInfo.m_dMinimum},Max:{rangeInfo.m_dMaximum},Small:{rangeInfo.m_dSmallChange},Large:{rangeInfo.m_dLargeChange},Prec:{rangeInfo.m_iPrecision},Unit:{rangeInfo.m_sUnit}]";
      }

      private string GetNullableBoolString(bool? nullableBool)
      {
         if (nullableBool.HasValue)
         {
            return nullableBool.Value.ToString();
         }
         return "<null>";
      }

      private SiCGroupViewModel GetFirstGroupVM(string groupId)
      {
         // Only top-level groups are searched, and the first group with a matching id wins.
         SiCGroupViewModel groupVM = _items.OfType<SiCGroupViewModel>().FirstOrDefault(groupVM1 => (groupVM1.GroupId == groupId));
         return groupVM;
      }

      private void AddItemToGroup(SiCSidePanelItemViewModel itemVM, string[] groupIds, bool canAddItemToGroup)
      {
         // Get the matching group if any exist
         SiCGroupViewModel groupVM = null;
         if (groupIds.Length > 0)
         {
            groupVM = GetMatchingGroupVM(itemVM, groupIds);
         }

         // If result is a matching group -> add item to group
         // otherwise -> add this item to the list of items
         if (groupVM != null)
         {
            // When canAddItemToGroup is false, the call only makes sure the group exists, and the
            // item is not placed anywhere. For the ExternGroupQP target, the group is scrolled
            // into view even then.
            if (canAddItemToGroup)
            {
               groupVM.AddItemVM(itemVM);
            }

            if (GuiElementKey.GetTarget() == SiESelectionTarget.ExternGroupQP)
            {
               SiCScrollViewerService.BringIntoView(groupVM);
            }
         }
         else
         {
            _items.Add(itemVM);
            OnItemAdded(itemVM);
         }
      }

      private void SetGroup(SiCSidePanelItemViewModel itemVM, string[] groupIds)
      {
         // For a two-part id whose top-level group is missing, a first pass with only the first
         // part creates that group without adding the item. The full call then creates the
         // subgroup inside it and adds the item.
         if (groupIds.Length == 2)
         {
            var groupVM = GetFirstGroupVM(groupIds[0]);
            if (groupVM == null)
            {
               AddItemToGroup(itemVM, new string[] { groupIds[0] }, false);
            }
         }

         AddItemToGroup(itemVM, groupIds, true);
      }

      private void RemoveGroupIfEmpty(SiCGroupViewModel groupVM)
      {
         // Empty groups are taken out of _items, and removal cleanup runs only if the group was
         // actually found at the top level.
         if (groupVM.IsEmpty)
         {
            bool removed = _items.Remove(groupVM);
            if (removed)
            {
               OnItemRemoved(groupVM);
            }
         }
      }

      #endregion private methods
   }
}
