/*
 * Holds a list of action items and shows jaw thumbnails for a preview. UpperJaw and LowerJaw come
 * from the selected item, or from the only item when the list has just one. An update runs in two
 * steps. ListUpdateStarted clears the items. ListUpdateCompleted then picks the first item as
 * PreviewItem, rebuilds the thumbnails and refreshes ActionItemsView. Thumbnails are cached per
 * case ID and are reloaded only when a case's jaw GUID changes or no image is cached yet. Adding
 * an item makes the list visible, and clearing the list hides it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using FenraNo.Base;
using System.Windows.Data;
using System.Windows.Threading;
using System.Windows;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// the view model of one action item preview list (used for upper and lower jaw actionitems)
    /// </summary>
    public class SiCActionItemPreviewModel : SiCSelectionListModel<SiSActionItemInfo>, SiIMonolithicList
    {
        #region UpperJaw

        /// <summary>
        /// Upper jaw image for the preview. UpdateThumbs copies it from the cache and resets it to
        /// null when no item qualifies.
        /// </summary>
        private ImageSource _upperJaw;
        public ImageSource UpperJaw
        {
            get { return _upperJaw; }
            set
            {
                _upperJaw = value;
                OnPropertyChanged("UpperJaw");
            }
        }

        #endregion UpperJaw

        #region LowerJaw

        /// <summary>
        /// Lower jaw image for the preview, filled and reset the same way as UpperJaw.
        /// </summary>
        private ImageSource _lowerJaw;
        public ImageSource LowerJaw
        {
            get { return _lowerJaw; }
            set
            {
                _lowerJaw = value;
                OnPropertyChanged("LowerJaw");
            }
        }

        #endregion LowerJaw

        #region PreviewItem

        /// <summary>
        /// Set to the first item when an update completes. It is not changed here when the
        /// selection changes.
        /// </summary>
        private SiCActionItemViewModel _previewItem;
        public SiCActionItemViewModel PreviewItem
        {
            get { return _previewItem; }
            set
            {
                _previewItem = value;
                OnPropertyChanged("PreviewItem");
            }
        }

        #endregion PreviewItem

        #region ActionItemsView

        /// <summary>
        /// View over Items. It is created once in the constructor and refreshed after each rebuild,
        /// so bindings see the current list.
        /// </summary>
        private readonly ListCollectionView _actionItemsView;
        public ListCollectionView ActionItemsView
        {
            get { return _actionItemsView; }
        }

        #endregion ActionItemsView

        /// <summary>
        /// Thumbnail cache keyed by case ID. UpdateThumbs drops entries whose case ID no longer
        /// appears on any item.
        /// </summary>
        private Dictionary<string, CaseThumbnails> _caseThumbnailsList = new Dictionary<string, CaseThumbnails>();

        public SiCActionItemPreviewModel()
        {
            IsVisible = false;

            // The view wraps the Items collection, so it is built after the base constructor has
            // created that collection.
            _actionItemsView = new ListCollectionView(Items);
        }

        /// <summary>
        /// Prunes the cache, clears the preview, then walks every item. For each one it loads or
        /// reuses thumbnails and copies them into the preview when the item is selected or is the
        /// only item.
        /// </summary>
        private void UpdateThumbs()
        {
            // Keys are collected first because removing from the dictionary while enumerating its
            // Keys would throw.
            System.Collections.Generic.List<string> caseIDsToRemove = new System.Collections.Generic.List<string>();

            // remove all cached entries which are not in the list anymore
            foreach (var caseID in _caseThumbnailsList.Keys)
            {
                var inList = Items.OfType<SiCActionItemViewModel>().Any(item => item.CaseInfo != null && item.CaseInfo.CaseID == caseID);
                if (!inList)
                {
                    caseIDsToRemove.Add(caseID);
                }
            }

            foreach (var caseID in caseIDsToRemove)
            {
                _caseThumbnailsList.Remove(caseID);
            }

            // init the preview
            LowerJaw = null;
            // Reset here so the preview stays empty when no item is selected and there is more
            // than one item.
            UpperJaw = null;

            // update all cases
            foreach (SiCActionItemViewModel caseModel in Items)
            {
                CaseThumbnails caseThumbnails = null;

                // otherwise we have no change that the item can be send to the preview, e.g. when an active case is updated (receivenext event...) 
                if (caseModel.CaseInfo != null)
                {
                    // A new entry starts with empty GUIDs and null images, so the checks below
                    // load both jaws on its first pass.
                    if (_caseThumbnailsList.ContainsKey(caseModel.CaseInfo.CaseID))
                    {
                        caseThumbnails = _caseThumbnailsList[caseModel.CaseInfo.CaseID];
                    }
                    else
                    {
                        caseThumbnails = new CaseThumbnails
                        {
                            CaseId = caseModel.CaseInfo.CaseID,
                            LowerJawGUID = string.Empty,
                            UpperJawGUID = string.Empty
                        };

                        _caseThumbnailsList.Add(caseModel.CaseInfo.CaseID, caseThumbnails);
                    }

                    if (caseModel.CaseInfo.GUID_UpperJaw != null)
                    {
                        // A reload happens only when no image is cached or the case now carries a
                        // different GUID. An unchanged GUID with a cached brush is reused as it
                        // is.
                        if (caseThumbnails.UpperJaw == null || !caseThumbnails.UpperJawGUID.Equals(caseModel.CaseInfo.GUID_UpperJaw))
                        {
                            caseThumbnails.UpperJawGUID = caseModel.CaseInfo.GUID_UpperJaw;
                            caseThumbnails.UpperJaw = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(caseModel.CaseInfo.GUID_UpperJaw);
                        }
                    }

                    if (caseModel.CaseInfo.GUID_LowerJaw != null)
                    {
                        if (caseThumbnails.LowerJaw == null || !caseThumbnails.LowerJawGUID.Equals(caseModel.CaseInfo.GUID_LowerJaw))
                        {
                            caseThumbnails.LowerJawGUID = caseModel.CaseInfo.GUID_LowerJaw;
                            caseThumbnails.LowerJaw = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(caseModel.CaseInfo.GUID_LowerJaw);
                        }
                    }

                    // When several items are selected, the last one in list order wins. With
                    // exactly one item, that item is shown even if it is not selected.
                    if (caseModel.IsSelected || Items.Count() == 1)
                    {
                        UpperJaw = caseThumbnails.UpperJaw;
                        LowerJaw = caseThumbnails.LowerJaw;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no item has a case with this ID.
        /// </summary>
        private SiCActionItemViewModel GetCaseViewModelByID(string caseID)
        {
            return Items.Cast<SiCActionItemViewModel>().FirstOrDefault(caseModel => caseModel != null && caseModel.CaseInfo != null && caseModel.CaseInfo.CaseID == caseID);
        }

        #region SiCListModel overrides

        /// <summary>
        /// Returns a blank view model; info is not read here.
        /// </summary>
        protected override SiISelectionListItem CreateItemModel(SiSActionItemInfo info)
        {
            return new SiCActionItemViewModel();
        }

        /// <summary>
        /// Finds the existing model by case ID so an incoming info can reuse it; null means no
        /// model exists for that case yet.
        /// </summary>
        protected override SiISelectionListItem GetItemModel(SiSActionItemInfo info)
        {
            return GetCaseViewModelByID(info.m_CaseInfo.m_sCaseID);
        }

        protected override void OnItemAdded(SiSActionItemInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemAdded(info, itemModel);
            IsVisible = true;
        }

        /// <summary>
        /// Runs in a fixed order: hide the list, rebuild the thumbnails, refresh the view, then
        /// clear the preview images.
        /// </summary>
        protected override void OnItemsCleared()
        {
            base.OnItemsCleared();

            IsVisible = false;

            // Called after the list is emptied, so every cached thumbnail entry is pruned.
            UpdateThumbs();

            ActionItemsView.Refresh();

            LowerJaw = null;
            UpperJaw = null;
        }
        #endregion SiCListModel overrides

        #region SiCActionItemsModel overrides

        /// <summary>
        /// This list is never placed on the crystal layer.
        /// </summary>
        override public bool ShowOnCrystalLayer()
        {
            return false;
        }

        #endregion SiCActionItemsModel overrides

        #region SiIMonolithicList interface implementation

        /// <summary>
        /// Starting an update empties the list, so the completed update rebuilds it from nothing.
        /// </summary>
        public void ListUpdateStarted()
        {
            ClearItems();
        }

        public void ListUpdateCompleted()
        {
            // Null when the list is empty or the first item is not a SiCActionItemViewModel.
            PreviewItem = Items.FirstOrDefault() as SiCActionItemViewModel;
            UpdateThumbs();

            ActionItemsView.Refresh();
        }

        #endregion

    }
}
