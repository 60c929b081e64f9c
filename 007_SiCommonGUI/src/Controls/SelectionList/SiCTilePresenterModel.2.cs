/*
 * A selection-list model that holds SiSListItemInfoBase-derived item view models and exposes them
 * through a live-sorted ListCollectionView for tile presenters. Item models are created by a
 * factory and found again through type-specific comparers. When auto-unselect is on, OnItemUpdated
 * clears the previously selected item so that one selection remains. After a batch of updates,
 * ListUpdateCompleted uses the type of the first item to fill header texts, apply SortIndex
 * ordering, refresh drag-drop selection lists, pick a slider model or switch to reduced tile size.
 * SelectionListTarget is derived from GuiElementKey whenever that property changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using VelleVan.Consts;
using FenraNo.Base;
using FenraNo.SelectionList;
using FenraNo.Slider;
using SiCommonGUI.ViewModel.Data;
using System.Windows.Data;
using SiCommonGUI.ViewModel.Configuration;
using SiCommonResources.Controls;
using FenraNo.Commands;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Defines the <see cref="SiCTilePresenterModel" />
    /// </summary>
    /// <seealso cref="FenraNo.SelectionList.SiCSelectionListModel{VelleVan.Consts.SiSListItemInfoBase}" />
    /// <seealso cref="FenraNo.SelectionList.SiIMonolithicList" />
    public class SiCTilePresenterModel : SiCSelectionListModel<SiSListItemInfoBase>, SiIMonolithicList
    {
        /// <summary>
        /// Must match a property name on the item view models, because both live sorting and the
        /// sort description refer to it by this string.
        /// </summary>
        private const string SORT_INDEX_PROPERTY_NAME = "SortIndex";

        /// <summary>
        /// Defines the _unselect
        /// </summary>
        private readonly bool _unselect;

        /// <summary>
        /// Defines the _selectedElement
        /// </summary>
        private SiSListItemInfoBase _selectedElement;

        /// <summary>
        /// Defines the _collectionView
        /// </summary>
        private readonly ListCollectionView _collectionView;

        /// <summary>
        /// Defines the _headerInformation
        /// </summary>
        private string _headerInformation;

        /// <summary>
        /// Defines the _additionalHeaderInformation
        /// </summary>
        private string _additionalHeaderInformation;

        /// <summary>
        /// Stored and raised for binding only; nothing in this model reads it.
        /// </summary>
        private SiETilePresenterStyle _stylePattern;

        /// <summary>
        /// Defines the _selectionListTarget
        /// </summary>
        private SiESelectionTarget _selectionListTarget;
        // Contains the all selected elements
        private readonly List<object> _selectedElements = new List<object>();

        /// <summary>
        /// Defines the _showOnCrystalLayer
        /// </summary>
        private bool _showOnCrystalLayer = true;

        /// <summary>
        /// Defines the _IsReducedSize
        /// </summary>
        private bool _isReducedSize;

        /// <summary>
        /// Gets the CollectionView
        /// </summary>
        public ListCollectionView CollectionView => _collectionView;

        /// <summary>
        /// Gets or sets the HeaderInformation
        /// </summary>
        public string HeaderInformation
        {
            get => _headerInformation;
            set
            {
                _headerInformation = value;
                OnPropertyChanged(nameof(HeaderInformation));
            }
        }

        /// <summary>
        /// Gets or sets the AdditionalHeaderInformation
        /// </summary>
        public string AdditionalHeaderInformation
        {
            get => _additionalHeaderInformation;
            set
            {
                _additionalHeaderInformation = value;
                OnPropertyChanged(nameof(AdditionalHeaderInformation));
            }
        }

        public SiETilePresenterStyle StylePattern
        {
            get => _stylePattern;
            set
            {
                _stylePattern = value;
                OnPropertyChanged(nameof(StylePattern));
            }
        }

        /// <summary>
        /// Gets the SelectionListTarget
        /// </summary>
        public SiESelectionTarget SelectionListTarget
        {
            get { return _selectionListTarget; }
            // Set only from OnPropertyChanged when GuiElementKey changes.
            private set
            {
                _selectionListTarget = value;
                OnPropertyChanged(nameof(SelectionListTarget));
            }
        }

        public bool IsReducedSize
        {
            get => _isReducedSize;
            set
            {
                _isReducedSize = value;
                OnPropertyChanged(nameof(IsReducedSize));
            }
        }

        /// <summary>
        /// Returns the current selected object
        /// </summary>
        public override object GetSelectedItem()
        {
            
            
            // Scans Items in insertion order rather than view order and returns the first
            // selectable item that is selected, or null when there is none. Items that are not
            // SiISelectable are skipped.
            foreach (SiISelectionListItem item in Items)
            {
                SiISelectable selectable = item as SiISelectable;
                if (selectable != null && selectable.IsSelected)
                {
                    return item;
                }
            }

            return null;
        }


       
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SiCTilePresenterModel"/> class.
        /// </summary>
        /// <param name="doAutoUnselect">der Wert zum Auto abwählen</param>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        public SiCTilePresenterModel(bool doAutoUnselect = false, bool showCrystal = true)
        {
            // doAutoUnselect turns on single-selection tracking in OnItemAdded and OnItemUpdated.
            // showCrystal becomes the result of ShowOnCrystalLayer.
            _selectedElement = null;
            _showOnCrystalLayer = showCrystal;
            _unselect = doAutoUnselect;
            // The view wraps Items directly, so additions and removals show in it without copying.
            _collectionView = new ListCollectionView(Items);

            // Live sorting makes the view re-sort when an item's SortIndex changes, but only once
            // a SortDescription exists. ListUpdateCompleted adds that description for thumbnail
            // and device lists.
            ICollectionViewLiveShaping collectionViewLiveShaping = _collectionView;
            // Since SortIndex is a custom type that ListCollectionView doesnt
            // know how to compare, we use a property to sort by instead of using a sort comparer.
            collectionViewLiveShaping.LiveSortingProperties.Add(SORT_INDEX_PROPERTY_NAME);
            collectionViewLiveShaping.IsLiveSorting = true;


        }

        /// <summary>
        /// The OnItemAdded
        /// </summary>
        /// <param name="info">Defines the info<see cref="SiSListItemInfoBase"/></param>
        /// <param name="itemModel">Defines the itemModel<see cref="SiISelectionListItem"/></param>
        protected override void OnItemAdded(SiSListItemInfoBase info, SiISelectionListItem itemModel)
        {
            base.OnItemAdded(info, itemModel);

            // Remembers the item that arrived already selected, so the next update that selects
            // another item can unselect this one.
            if (_unselect && info.isSelected.HasValue && info.isSelected.Value)
            {
                _selectedElement = info;
            }
        }
        


        /// <summary>
        /// The OnItemUpdated
        /// </summary>
        /// <param name="info">Defines the info<see cref="SiSListItemInfoBase"/></param>
        /// <param name="itemModel">Defines the itemModel<see cref="SiISelectionListItem"/></param>
        protected override void OnItemUpdated(SiSListItemInfoBase info, SiISelectionListItem itemModel)
        {
            base.OnItemUpdated(info, itemModel);

            if (_unselect)
            {
                // When the update concerns the item that is already tracked, the fresh info
                // replaces the stored one, so later unselecting works on current data.
                if (info != null && _selectedElement != null && itemModel.Equals(GetItemModel(_selectedElement)))
                {
                    _selectedElement = info;
                }

                // Enforces a single selection. If another item was selected, its info is marked
                // unselected and pushed to its model, and the newly selected info becomes the
                // tracked one.
                if (info.isSelected.HasValue && info.isSelected.Value)
                {
                    if (_selectedElement != null)
                    {
                        var item = GetItemModel(_selectedElement);
                        if (itemModel != item)
                        {
                            _selectedElement.isSelected = false;
                            // The model may no longer be in Items; then GetItemModel returns null
                            // and only the stored info is changed.
                            item?.Update(_selectedElement);
                        }
                    }

                    _selectedElement = info;
                }
            }
        }

        /// <summary>
        /// The CreateItemModel
        /// </summary>
        /// <param name="info">Defines the info<see cref="SiSListItemInfoBase"/></param>
        /// <returns>The <see cref="SiISelectionListItem"/></returns>
        protected override SiISelectionListItem CreateItemModel(SiSListItemInfoBase info)
        {
            // The factory chooses the concrete view model from the info's type.
            return SiCGeneratedDataViewModelFactory.GetSelectionListItemFor(info);
        }

        /// <summary>
        /// The GetItemModel
        /// </summary>
        /// <param name="info">Defines the info<see cref="SiSListItemInfoBase"/></param>
        /// <returns>The <see cref="SiISelectionListItem"/></returns>
        protected override SiISelectionListItem GetItemModel(SiSListItemInfoBase info)
        {
            // The comparer depends on the info's type. With no comparer, no item can match and the
            // result is null.
            SiISelectionListItemViewModelComparer comparer = SiCItemViewModelComparerFactory.CreateComparer(info);
            if (comparer == null)
            {
                return null;
            }

            // Linear search: returns the first item the comparer matches, in Items order.
            foreach (SiISelectionListItem item in Items)
            {
                if (comparer.Compare(item, info))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Ermittlt ob das Element im Crystal Layer angezeigt wird
        /// </summary>
        /// <returns>Die Anzeigebedigung</returns>
        public override bool ShowOnCrystalLayer()
        {
            return _showOnCrystalLayer;
        }




        /// <summary>
        /// Defines the <see cref="SiCSliderModel" />
        /// </summary>
        private SiCSliderModel _rangeInfo = new SiCSliderModel();
        /// <summary>
        /// The OnSortDirectionChanged
        /// </summary>
        /// <param name="sortDirection">The sortDirection<see cref="ListSortDirection"/></param>
        protected override void OnSortDirectionChanged(ListSortDirection sortDirection)
        {
            // Only forwards to the base class, which remains the place where sorting by direction
            // is handled.
            base.OnSortDirectionChanged(sortDirection);
        }


        /// <summary>
        /// Empty; only ListUpdateCompleted does work at the end of a batch.
        /// </summary>
        public void ListUpdateStarted()
        {

        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            // Keeps SelectionListTarget in step with GuiElementKey. A null key maps to the unknown
            // target.
            if (propertyName == nameof(GuiElementKey))
            {
                if (GuiElementKey != null)
                {
                    SelectionListTarget = GuiElementKey.GetTarget();
                }
                else
                {
                    SelectionListTarget = SiESelectionTarget.unknown;
                }

            }
        }

        /// <summary>
        /// Die Funktion bei einem Trigger des Verarbeitungsendes in der Liste
        /// </summary>
        public void ListUpdateCompleted()

        {
            // Raised unconditionally so bindings refresh the view even when the list is empty and
            // nothing else changes.
            OnPropertyChanged(nameof(CollectionView));
            if (Items.Count > 0 && Items[0] != null)
            {
                if (GuiElementKey != null)
                {
                    // The header is re-translated from "IDS_" plus the target name on every call.
                    // This keeps the favorites suffix below from piling up over repeated updates.
                    HeaderInformation = FenraNo.Manager.SiCLanguageManager.TranslateString(string.Format(@"IDS_{0}", GuiElementKey.GetTarget()), "");
                }
                if (Items[0] is SiCBlockInfoViewModel)
                {
                    SiCBlockInfoViewModel block = Items[0] as SiCBlockInfoViewModel;
                    if (block != null)
                    {
                        string headerInfo = string.Empty;

                        string manufacturer = block.BlockCompanyName;
                        string material = block.BlockMaterialName;

                        // Values that SiSStringTemplates marks as ignored are left out. If both
                        // are ignored, AdditionalHeaderInformation keeps its previous value.
                        if (!SiSStringTemplates.IsIgnore(manufacturer))
                        {
                            headerInfo = manufacturer;
                        }

                        if (!SiSStringTemplates.IsIgnore(material))
                        {
                            // Adds a three-space separator only when a manufacturer is already
                            // present. For example, manufacturer "A" and material "B" give "A
                            // B", while material "B" alone gives "B".
                            headerInfo = string.Concat(headerInfo, string.IsNullOrEmpty(headerInfo) ? @"" : @"   ", material);
                        }

                        if (!string.IsNullOrEmpty(headerInfo))
                        {
                            AdditionalHeaderInformation = headerInfo;
                        }
                    }
                }

                if (Items[0] is SiCMaterialViewModel)
                {
                    // For material lists, the header gets a favorites count. With header
                    // "Materials", 2 favorites among 5 items, it becomes "Materials (2 / 5)". The
                    // loop casts every item, so it assumes the list is uniformly material view
                    // models.
                    if (GuiElementKey != null && GuiElementKey.GetTarget().Equals(SiESelectionTarget.materialList))
                    {
                        int favCount = 0;
                        foreach (SiCMaterialViewModel tmpMaterial in Items)
                        {
                            if (tmpMaterial.IsFavorite)
                            {
                                favCount++;
                            }
                        }

                        HeaderInformation = string.Format(@"{0} ({1} / {2})", HeaderInformation, favCount, Items.Count);
                    }
                }

                if (Items[0] is SiCTiBaseInfoViewModel ||
                    Items[0] is SiCTiScanInfoViewModel ||
                    Items[0] is SiCScanBodyOnePieceInfoViewModel ||
                    Items[0] is SiCImplantInfoViewModel ||
                    Items[0] is SiCMultiUnitAbutmentInfoViewModel ||
                    Items[0] is SiCAdhesiveCapInfoViewModel ||
                    Items[0] is SiCTiBaseConnectionInfoViewModel
                    )
                {
                    // These item types need only the tile size decision, so the remaining checks
                    // are skipped.
                    SetPresenterSize();
                    return;
                }

                if (Items[0] is SiCThumbnailInfoViewModel)
                {
                    // Adds the ascending SortIndex order only once, so repeated completions do not
                    // stack duplicate sort descriptions.
                    if (CollectionView.SortDescriptions.Count < 1)
                    {
                        _collectionView.SortDescriptions.Add(new SortDescription(SORT_INDEX_PROPERTY_NAME, ListSortDirection.Ascending));
                    }

                    // Thumbnails are the only type whose drag-drop multi-selection lists are
                    // rebuilt here.
                    UpdateMultipleDragDrop();
                    return;
                }

                if (Items[0] is SiCDeviceInfoViewModel)
                {
                    if (CollectionView.SortDescriptions.Count < 1)
                    {
                        _collectionView.SortDescriptions.Add(new SortDescription(SORT_INDEX_PROPERTY_NAME, ListSortDirection.Ascending));
                    }
                }
                else if (Items[0] is SiCConfigBlueCamInfoViewModel)
                {
                    SiCConfigBlueCamInfoViewModel firstItem = Items[0] as SiCConfigBlueCamInfoViewModel;
                    if (firstItem != null)
                    {
                        // Each camera or device configuration type supplies its own slider model.
                        // Only the first item's model is used, and RangeInfo keeps its previous
                        // value for item types not listed.
                        RangeInfo = firstItem.AcquisitionModeSliderModel;
                    }
                }
                else if (Items[0] is SiCConfigCCTCamInfoViewModel)
                {
                    SiCConfigCCTCamInfoViewModel firstItem = Items[0] as SiCConfigCCTCamInfoViewModel;
                    if (firstItem != null)
                    {
                        RangeInfo = firstItem.VolumeLevelSliderModel;
                    }
                }
                else if (Items[0] is SiCConfigQCCCamInfoViewModel)
                {
                    SiCConfigQCCCamInfoViewModel firstItem = Items[0] as SiCConfigQCCCamInfoViewModel;
                    if (firstItem != null)
                    {
                        RangeInfo = firstItem.VolumeLevelSliderModel;
                    }
                }
                else if (Items[0] is SiCConfigInEos2InfoViewModel)
                {
                    SiCConfigInEos2InfoViewModel firstItem = Items[0] as SiCConfigInEos2InfoViewModel;
                    if (firstItem != null)
                    {
                        RangeInfo = firstItem.AcquisitionModeSliderModel;
                    }
                }
                else if (Items[0] is SiCConfigInEos2MInfoViewModel)
                {
                    SiCConfigInEos2MInfoViewModel firstItem = Items[0] as SiCConfigInEos2MInfoViewModel;
                    if (firstItem != null)
                    {
                        RangeInfo = firstItem.AcquisitionModeSliderModel;
                    }
                }
                else if (Items[0] is SiCConfigInEosBlueInfoViewModel)
                {
                    SiCConfigInEosBlueInfoViewModel firstItem = Items[0] as SiCConfigInEosBlueInfoViewModel;
                    if (firstItem != null)
                    {
                        RangeInfo = firstItem.AcquisitionModeSliderModel;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the RangeInfo
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        public SiCSliderModel RangeInfo
        {
            // Starts as an empty SiCSliderModel, so bindings have a non-null slider before any
            // configuration item sets one.
            get => _rangeInfo;
            set
            {
                _rangeInfo = value;
                OnPropertyChanged(nameof(RangeInfo));
            }
        }



        /// <summary>
        /// Updated den DragDrop for all selected elements
        /// </summary>
        public void UpdateMultipleDragDrop()
        {
            // Remove Data from selected items
            foreach (object element in _selectedElements)
            {
                // First detaches the list from the items selected last time, so items that are no
                // longer selected stop carrying the old multi-selection.
                FenraNo.DragDrop.SiCDragDropHelper.SetMultipleSelectionList((DependencyObject)element, null);
            }
            _selectedElements.Clear();

            foreach (var item in Items)
            {
                // The casts here and below assume every item implements SiISelectable and is a
                // DependencyObject.
                if (((SiISelectable)item).IsSelected == true)
                {
                    _selectedElements.Add(item);
                }
            }

            // insert data to selected items
            foreach (object selectedElement in _selectedElements)
            {
                // Every selected item gets the same shared list instance, so dragging any one of
                // them can reach all selected items.
                FenraNo.DragDrop.SiCDragDropHelper.SetMultipleSelectionList((DependencyObject)selectedElement, _selectedElements);
            }
        }

        private void SetPresenterSize()
        {
            // Counts the items visible in the view, not all items. For example, 16 visible tiles
            // switch to reduced size, and 15 or fewer switch back to normal size.
            if (CollectionView.Count > 15 && Items != null)
            {
                IsReducedSize = true;
                return;
            }

            IsReducedSize = false;
        }
    }
}
