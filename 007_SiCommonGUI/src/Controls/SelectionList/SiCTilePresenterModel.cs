/*
 * Holds the data behind a tile presenter: the selection list items, a live-sorted
 * ListCollectionView over them, header texts, style and size flags, and a slider model. When the
 * constructor's doAutoUnselect is set, the item-added and item-updated hooks keep a single
 * selection by deselecting the previously selected item when another one arrives selected. After a
 * list update, ListUpdateCompleted treats the first item's type as representative of the list.
 * From that type it sets headers, sort order, reduced tile size, the shared drag-and-drop
 * selection or RangeInfo. Changes to GuiElementKey are mirrored into SelectionListTarget through
 * the OnPropertyChanged override.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;

using VelleVan.Consts;

using FenraNo.Base;
using FenraNo.CustomControls;
using FenraNo.DragDrop;
using FenraNo.Manager;
using FenraNo.SelectionList;

using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCTilePresenterModel : SiCSelectionListModel<SiSListItemInfoBase>, SiIMonolithicList
    {

        /// <summary>
        /// Used both as the live-sorting property and in the sort description added in
        /// ListUpdateCompleted, so re-sorting and the initial order follow the same item property.
        /// </summary>
        private const string SORT_INDEX_PROPERTY_NAME = "SortIndex";

        /// <summary>
        /// Single-selection mode, fixed by the constructor; when false, the add and update hooks
        /// skip selection tracking.
        /// </summary>
        private bool _unselect = false;
        /// <summary>
        /// The info record of the item last seen selected, not its view model; the view model is
        /// found again through GetItemModel.
        /// </summary>
        private SiSListItemInfoBase _selectedElement;

        private readonly ListCollectionView _collectionView;                    // Für den Presenter
        private string _headerInformation;
        private string _additionalHeaderInformation;
        private SiETilePresenterStyle _stylePattern;
        private SiESelectionTarget _selectionListTarget;
        private bool _isReducedSize;

        public ListCollectionView CollectionView
        {
            get { return _collectionView; }
        }

        public string HeaderInformation
        {
            get { return _headerInformation; }
            set
            {
                _headerInformation = value;
                OnPropertyChanged(nameof(HeaderInformation));
            }
        }

        public string AdditionalHeaderInformation
        {
            get { return _additionalHeaderInformation; }
            set
            {
                _additionalHeaderInformation = value;
                OnPropertyChanged(nameof(AdditionalHeaderInformation));
            }
        }

        public SiETilePresenterStyle StylePattern
        {
            get { return _stylePattern; }
            set
            {
                _stylePattern = value;
                OnPropertyChanged(nameof(StylePattern));
            }
        }

        /// <summary>
        /// Written only by the OnPropertyChanged override when GuiElementKey changes.
        /// </summary>
        public SiESelectionTarget SelectionListTarget
        {
            get { return _selectionListTarget; }
            private set
            {
                _selectionListTarget = value;
                OnPropertyChanged(nameof(SelectionListTarget));
            }
        }

        public bool IsReducedSize
        {
            get { return _isReducedSize; }
            set
            {
                _isReducedSize = value;
                OnPropertyChanged(nameof(IsReducedSize));
            }
        }

        /// <summary>
        /// Walks Items in their stored order, not the sorted view, and returns the first selected
        /// one. Items that are not selectable are skipped, and null means nothing is selected.
        /// </summary>
        public override object GetSelectedItem()
        {
            foreach (var item in Items)
            {
                SiISelectable sitem = item as SiISelectable;
                if (sitem?.IsSelected == true)
                    return sitem;
            }
            return null;
        }

        /// <summary>
        /// View models that currently carry the shared multi-selection list, remembered so the next
        /// UpdateMultipleDragDrop can detach them first.
        /// </summary>
        private readonly List<object> _selectedElements = new List<object>();
        private bool _showOnCrystalLayer = true;


        /// <summary>
        /// Starts as a default slider model and is replaced only for camera configuration lists in
        /// ListUpdateCompleted.
        /// </summary>
        private SiCSliderModel _rangeInfo = new SiCSliderModel();

        public SiCTilePresenterModel(bool doAutoUnselect = false, bool showCrystal = true)
        {
            _selectedElement = null;
            _showOnCrystalLayer = showCrystal;
            _unselect = doAutoUnselect;
            // The view wraps Items itself, so it reflects added and removed items. Live sorting
            // re-sorts an item when its SortIndex changes, but WPF applies it only once a sort
            // description exists, which ListUpdateCompleted adds for thumbnail and device lists.
            _collectionView = new ListCollectionView(Items);
            var liveShaping = _collectionView as ICollectionViewLiveShaping;
            liveShaping.LiveSortingProperties.Add(SORT_INDEX_PROPERTY_NAME);
            liveShaping.IsLiveSorting = true;
        }


        protected override void OnItemAdded(SiSListItemInfoBase info, SiISelectionListItem itemModel)
        {
            base.OnItemAdded(info, itemModel);
            // An item that arrives already selected becomes the tracked one; the previously
            // tracked item is not deselected here.
            if (_unselect)
            {
                if (info.isSelected != null && info.isSelected.Value)
                    _selectedElement = info;
            }
        }

        protected override void OnItemUpdated(SiSListItemInfoBase info, SiISelectionListItem itemModel)
        {
            base.OnItemUpdated(info, itemModel);

            if (_unselect)
            {
                // If this update is for the tracked item, the newest info is kept, so a later
                // deselect writes onto current data.
                if (info != null && _selectedElement != null)
                {
                    if (itemModel.Equals(GetItemModel(_selectedElement)))
                    {
                        _selectedElement = info;
                    }
                }
                // A newly selected item deselects the tracked one when they map to different view
                // models. Example: A is tracked and an update arrives for B with isSelected true.
                // A's info gets isSelected false, A's view model is updated with it, and B's info
                // becomes the tracked one.
                if (info.isSelected != null && info.isSelected.Value)
                {
                    if (_selectedElement != null)
                    {
                        SiISelectionListItem vmSelectedItem = GetItemModel(_selectedElement);
                        if (vmSelectedItem != null && itemModel != vmSelectedItem)
                        {
                            _selectedElement.isSelected = false;
                            vmSelectedItem.Update(_selectedElement);
                        }
                    }
                    _selectedElement = info;
                }
            }
        }

        protected override SiISelectionListItem CreateItemModel(SiSListItemInfoBase info)
        {
            // The factory picks the view model type for the info.
            SiISelectionListItem item = SiCGeneratedDataViewModelFactory.GetSelectionListItemFor(info);

            return item;
        }

        /// <summary>
        /// Finds the existing view model for an info by a linear search, using a comparer chosen
        /// for that info. The first match wins; having no comparer or finding no match gives null.
        /// </summary>
        protected override SiISelectionListItem GetItemModel(SiSListItemInfoBase info)
        {
            SiISelectionListItemViewModelComparer viewModelComparer = SiCItemViewModelComparerFactory.CreateComparer(info);
            // Wenn keine ViewModelComparer gefunden wird, wird auch in der CimBase nicht nachgelesen.
            if (viewModelComparer == null)
                return null;

            foreach (var item in Items)
            {
                if (viewModelComparer.Compare(item, info))
                    return item;
            }
            return null;
        }

        public override bool ShowOnCrystalLayer()
        {
            // Set by the constructor's showCrystal argument, true by default.
            return _showOnCrystalLayer;
        }

        protected override void OnSortDirectionChanged(ListSortDirection sortDirection)
        {
            base.OnSortDirectionChanged(sortDirection);
        }

        /// <summary>
        /// Nothing is prepared before an update; all follow-up work happens in ListUpdateCompleted.
        /// </summary>
        public void ListUpdateStarted()
        {
            // do nothins
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            // When GuiElementKey changes, its target is copied, and a null key maps to NONE.
            // Setting SelectionListTarget re-enters this method with another name, which falls
            // through.
            if (propertyName == nameof(GuiElementKey))
            {
                if (GuiElementKey != null)
                {
                    SelectionListTarget = GuiElementKey.GetTarget();
                }
                else
                {
                    SelectionListTarget = SiESelectionTarget.NONE;
                }
            }
        }

        public void ListUpdateCompleted()
        {
            // Signals the view as changed so bindings to CollectionView refresh after the update.
            OnPropertyChanged("CollectionView");

            // Nothing below runs for an empty list or a null first item, and from here the first
            // item's type stands for the whole list.
            if ((Items.Count > 0) && (Items[0] != null))
            {
                if (GuiElementKey != null)
                {
                    // The header is rebuilt on each completion from the translation key IDS_
                    // followed by the target's name, e.g. IDS_LI_SETTINGS_MATERIAL. Because of
                    // this, the count suffix added below does not pile up across updates.
                    HeaderInformation = SiCLanguageManager.TranslateString(string.Format("IDS_{0}", GuiElementKey.GetTarget()), "");
                }


                if (Items[0] is SiCBlockInfoViewModel)
                {
                    SiCBlockInfoViewModel blockInfo = Items[0] as SiCBlockInfoViewModel;

                    // Company and material names are joined with three spaces, each left out when
                    // IsIgnore marks it. Company A and material B give "A   B"; material B alone
                    // gives "B". An empty result leaves the previous additional header unchanged.
                    string headerInfo = string.Empty;
                    string companyName = blockInfo.BlockCompanyName;
                    string mateialName = blockInfo.BlockMaterialName;

                    if (!SiSStringTemplates.IsIgnore(companyName))
                        headerInfo = companyName;
                    if (!SiSStringTemplates.IsIgnore(mateialName))
                        headerInfo = $"{headerInfo}{(string.IsNullOrEmpty(headerInfo) ? "" : "   ")}{mateialName}";

                    if (!string.IsNullOrEmpty(headerInfo))
                        AdditionalHeaderInformation = headerInfo;
                }

                if ((Items[0] is SiCMaterialViewModel) && (GuiElementKey != null) && (GuiElementKey.GetTarget().Equals(SiESelectionTarget.LI_SETTINGS_MATERIAL)))
                {
                    int favoriteCount = 0;
                    // The loop casts every item, so it relies on the list holding only material
                    // view models. Example: 3 favorites among 10 items turn header H into "H (3 /
                    // 10)".
                    foreach (SiCMaterialViewModel material in Items)
                    {
                        if (material.IsFavorite)
                        {
                            favoriteCount++;
                        }
                    }
                    HeaderInformation = $"{HeaderInformation} ({favoriteCount} / {Items.Count})";
                }

                if ((Items[0] is SiCTiBaseInfoViewModel)
                    || (Items[0] is SiCTiScanInfoViewModel)
                    || (Items[0] is SiCScanBodyOnePieceInfoViewModel)
                    || (Items[0] is SiCImplantInfoViewModel)
                    || (Items[0] is SiCMultiUnitAbutmentInfoViewModel)
                    || (Items[0] is SiCAdhesiveCapInfoViewModel)
                    || (Items[0] is SiCTiBaseConnectionInfoViewModel))
                {
                    // These item types get smaller tiles once the list grows long.
                    SetPresenterSize();
                }
                else if (Items[0] is SiCThumbnailInfoViewModel)
                {
                    // Sortierung von Thumbnails nach einem Indikator, der von Backend vorgegeben ist
                    if (CollectionView.SortDescriptions.Count < 1)
                    {
                        // Added only once; later completions find a sort description already
                        // present and add no duplicate.
                        _collectionView.SortDescriptions.Add(new SortDescription(SORT_INDEX_PROPERTY_NAME, ListSortDirection.Ascending));
                    }

                    // Multiple Drag&Drop
                    UpdateMultipleDragDrop();
                }

                else if (Items[0] is SiCDeviceInfoViewModel)
                {
                    if (CollectionView.SortDescriptions.Count < 1)
                    {
                        // Same single sort description as for thumbnails, added on the first
                        // completion only.
                        _collectionView.SortDescriptions.Add(new SortDescription(SORT_INDEX_PROPERTY_NAME, ListSortDirection.Ascending));
                    }

                }
                else if (Items[0] is SiCConfigBlueCamInfoViewModel)
                {
                    SiCConfigBlueCamInfoViewModel BlueCam = Items[0] as SiCConfigBlueCamInfoViewModel;
                    // Camera configuration lists show the first item's slider model; other lists
                    // keep the current RangeInfo.
                    RangeInfo = BlueCam.AcquisitionModeSliderModel;
                }
                else if (Items[0] is SiCConfigCCTCamInfoViewModel)
                {
                    SiCConfigCCTCamInfoViewModel CCTCam = Items[0] as SiCConfigCCTCamInfoViewModel;
                    RangeInfo = CCTCam.VolumeLevelSliderModel;
                }
                else if (Items[0] is SiCConfigQCCCamInfoViewModel)
                {
                    SiCConfigQCCCamInfoViewModel qccCam = Items[0] as SiCConfigQCCCamInfoViewModel;
                    RangeInfo = qccCam.VolumeLevelSliderModel;
                }
                else if (Items[0] is SiCConfigInEos2InfoViewModel)
                {
                    SiCConfigInEos2InfoViewModel eos2 = Items[0] as SiCConfigInEos2InfoViewModel;
                    RangeInfo = eos2.AcquisitionModeSliderModel;
                }
                else if (Items[0] is SiCConfigInEos2MInfoViewModel)
                {
                    SiCConfigInEos2MInfoViewModel eos2M = Items[0] as SiCConfigInEos2MInfoViewModel;
                    RangeInfo = eos2M.AcquisitionModeSliderModel;
                }
                else if (Items[0] is SiCConfigInEosBlueInfoViewModel)
                {
                    SiCConfigInEosBlueInfoViewModel eosBlue = Items[0] as SiCConfigInEosBlueInfoViewModel;
                    RangeInfo = eosBlue.AcquisitionModeSliderModel;
                }
            }
        }


        public SiCSliderModel RangeInfo
        {
            get { return _rangeInfo; }
            set
            {
                _rangeInfo = value;
                OnPropertyChanged(nameof(RangeInfo));
            }
        }

        /// <summary>
        /// Rebuilds the multiple-selection list used for dragging several tiles in three steps. It
        /// detaches the list from previous holders, collects the currently selected view models,
        /// then gives each of them the same list object.
        /// </summary>
        public void UpdateMultipleDragDrop()
        {
            // Alte löschen
            foreach (object o in this._selectedElements)
            {
                // Detaching first means items deselected since the last call no longer carry the
                // list; the cast requires every holder to be a DependencyObject.
                SiCDragDropHelper.SetMultipleSelectionList((DependencyObject)o, null);
            }
            // The same list object is cleared and refilled rather than replaced.
            this._selectedElements.Clear();

            // neue ausgewählte Element feststellen
            foreach (SiISelectionListItem listItemVm in this.Items)
            {
                if (listItemVm.IsSelected)
                {
                    this._selectedElements.Add(listItemVm);
                }
            }

            // Die Elemente zuweisen
            foreach (object o in this._selectedElements)
            {
                // All selected view models share one list instance, so each one sees the full
                // selection.
                SiCDragDropHelper.SetMultipleSelectionList((DependencyObject)o, this._selectedElements);
            }
        }

        private void SetPresenterSize()
        {

            // More than 15 entries in the view switch to reduced size: 16 entries give true, 15
            // give false.
            if (this.CollectionView.Count > 15 && this.Items != null)
            {
                IsReducedSize = true;
            }
            else
            {
                IsReducedSize = false;
            }

        }

    }

}
