/*
 * Keeps a preview of action items for a selection list, with one preview item and upper and lower
 * jaw thumbnail images. Updates arrive through the monolithic list calls. ListUpdateStarted clears
 * the list, and items added afterwards go through OnItemAdded, which makes the preview visible.
 * ListUpdateCompleted then picks the first item as the preview, rebuilds the thumbnails and
 * refreshes the view. Thumbnails are cached per case ID across updates: entries for cases no
 * longer in Items are dropped, and an image is reloaded only when none is cached yet or its GUID
 * has changed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using FenraNo.Base;
using FenraNo.SelectionList;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCActionItemPreviewModel : SiCSelectionListModel<SiSActionItemInfo>, SiIMonolithicList
    {
        #region Member

        /// <summary>
        /// Created once in the constructor over the base Items collection, and refreshed after each
        /// completed update and each clear so bound views re-read the items.
        /// </summary>
        private readonly System.Windows.Data.ListCollectionView _actionItemsView;

        #endregion

        #region Properties

        private ImageSource _upperJaw;
        public ImageSource UpperJaw
        {
            get
            {
                return _upperJaw;
            }
            set
            {
                _upperJaw = value;
                OnPropertyChanged("UpperJaw");

            }
        }

        private ImageSource _lowerJaw;
        public ImageSource LowerJaw
        {
            get
            {
                return _lowerJaw;
            }
            set
            {
                _lowerJaw = value;
                OnPropertyChanged("LowerJaw");
            }
        }

        private SiCActionItemViewModel _previewItem;
        public SiCActionItemViewModel PreviewItem
        {
            get
            {
                return _previewItem;
            }
            set
            {
                _previewItem = value;
                OnPropertyChanged("PreviewItem");
            }
        }

        public System.Windows.Data.ListCollectionView ActionItemsView
        {
            get
            {
                return _actionItemsView;
            }
        }

        /// <summary>
        /// Cache keyed by CaseID that survives list updates; UpdateThumbs prunes it and fills it.
        /// </summary>
        private Dictionary<string, CaseThumbnails> _caseThumbnailsList = new Dictionary<string, CaseThumbnails>();
        #endregion

        #region Functions

        public SiCActionItemPreviewModel()
        {
            IsVisible = false;
            // The view wraps the same Items collection, so it sees adds and removes without being
            // rebuilt.
            _actionItemsView = new System.Windows.Data.ListCollectionView(Items);
        }

        /// <summary>
        /// Update the thumbnails for cases
        /// </summary>
        private void UpdateThumbs()
        {
            // Stale IDs are gathered first and removed in a second loop, because removing from a
            // Dictionary while enumerating its Keys throws InvalidOperationException.
            List<string> outdatedCaseIDs = new List<string>();
            foreach (string currentCaseID in _caseThumbnailsList.Keys)
            {
                if (!Items.OfType<SiCActionItemViewModel>().Any(item => item.CaseInfo != null && item.CaseInfo.CaseID == currentCaseID))
                {
                    outdatedCaseIDs.Add(currentCaseID);
                }
            }

            foreach (string outdatedCaseID in outdatedCaseIDs)
            {
                _caseThumbnailsList.Remove(outdatedCaseID);
            }


            // Reset first, so that when several items exist and none is selected the preview shows
            // no jaws.
            LowerJaw = null;
            UpperJaw = null;

            // Items whose CaseInfo is null get no thumbnails and never change the shown jaws.
            foreach (SiCActionItemViewModel actionItemViewModel in Items)
            {
                CaseThumbnails caseThumbnails = null;
                if (actionItemViewModel.CaseInfo != null)
                {
                    if (_caseThumbnailsList.ContainsKey(actionItemViewModel.CaseInfo.CaseID))
                    {
                        caseThumbnails = _caseThumbnailsList[actionItemViewModel.CaseInfo.CaseID];
                    }
                    else
                    {
                        // A new entry starts with empty GUIDs and no images, so the checks below
                        // load both images the first time the case is seen.
                        caseThumbnails = new CaseThumbnails
                        {
                            CaseId = actionItemViewModel.CaseInfo.CaseID,
                            LowerJawGUID = string.Empty,
                            UpperJawGUID = string.Empty
                        };

                        _caseThumbnailsList.Add(actionItemViewModel.CaseInfo.CaseID, caseThumbnails);
                    }

                    if (actionItemViewModel.CaseInfo.GUID_UpperJaw != null)
                    {
                        // Loading happens only when no image is cached or the case now carries a
                        // different GUID; an unchanged GUID reuses the cached brush.
                        if ((caseThumbnails.UpperJaw == null) || (!caseThumbnails.UpperJawGUID.Equals(actionItemViewModel.CaseInfo.GUID_UpperJaw)))
                        {
                            caseThumbnails.UpperJawGUID = actionItemViewModel.CaseInfo.GUID_UpperJaw;

                            caseThumbnails.UpperJaw =
                                Helpers.SiCGuidToImageBrushHelper.GetImageBrushFromGuid(actionItemViewModel.CaseInfo.
                                                                                            GUID_UpperJaw);
                        }
                    }
                    if (actionItemViewModel.CaseInfo.GUID_LowerJaw != null)
                    {
                        if ((caseThumbnails.LowerJaw == null) || (!caseThumbnails.LowerJawGUID.Equals(actionItemViewModel.CaseInfo.GUID_LowerJaw)))
                        {
                            caseThumbnails.LowerJawGUID = actionItemViewModel.CaseInfo.GUID_LowerJaw;

                            caseThumbnails.LowerJaw =
                                Helpers.SiCGuidToImageBrushHelper.GetImageBrushFromGuid(actionItemViewModel.CaseInfo.
                                                                                            GUID_LowerJaw);
                        }
                    }

                    // Every selected item overwrites the jaws, so with several selected the last
                    // one in list order wins; a single item is shown even when it is not selected.
                    if (actionItemViewModel.IsSelected || Items.Count() == 1)
                    {
                        UpperJaw = caseThumbnails.UpperJaw;
                        LowerJaw = caseThumbnails.LowerJaw;
                    }
                }
            }
        }

        private SiCActionItemViewModel GetCaseViewModelByID(string caseID)
        {
            // Items that are null or have no CaseInfo are skipped; returns the first item with a
            // matching CaseID, or null if none matches.
            return Items.Cast<SiCActionItemViewModel>().FirstOrDefault(caseModel => caseModel != null && caseModel.CaseInfo != null && caseModel.CaseInfo.CaseID == caseID);
        }
        protected override SiISelectionListItem CreateItemModel(SiSActionItemInfo info)
        {
            // The info argument is not used here; the item is returned empty.
            return new SiCActionItemViewModel();
        }
        protected override SiISelectionListItem GetItemModel(SiSActionItemInfo info)
        {
            // Finds an existing item by case ID; returns null when no item carries that ID.
            return GetCaseViewModelByID(info.m_CaseInfo.m_sCaseID);
        }

        protected override void OnItemAdded(SiSActionItemInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemAdded(info, itemModel);
            // Any added item makes the preview visible; only a clear hides it again.
            IsVisible = true;
        }

        protected override void OnItemsCleared()
        {
            base.OnItemsCleared();
            IsVisible = false;
            // With Items now empty, every cached case ID counts as stale, so this empties the
            // thumbnail cache and leaves both jaws null.
            UpdateThumbs();
            ActionItemsView.Refresh();
            LowerJaw = null;
            UpperJaw = null;
        }

        public override bool ShowOnCrystalLayer()
        {
            // The preview is kept off the crystal layer.
            return false;
        }
        #endregion

        #region SiIMonolithicList implementation
        public void ListUpdateStarted()
        {
            // Each update begins from an empty list, so items from the previous update never carry
            // over.
            ClearItems();
        }

        public void ListUpdateCompleted()
        {
            // Null when the update delivered no items.
            PreviewItem = Items.FirstOrDefault() as SiCActionItemViewModel;
            UpdateThumbs();
            ActionItemsView.Refresh();
        }
        #endregion
    }
}
