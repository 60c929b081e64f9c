/*
 * Matches a thumbnail-filter view model to its data entry. Both as casts must succeed, and then
 * m_eThumbnailFilter must equal ThumbnailFilter with ==; otherwise the result is false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerThumbnailFilter : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCThumbnailFilterInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCThumbnailFilterInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSThumbnailFilterInfo itemDataModel = y as VelleVan.Consts.SiSThumbnailFilterInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_eThumbnailFilter == itemViewModel.ThumbnailFilter);
        }
    }
}
