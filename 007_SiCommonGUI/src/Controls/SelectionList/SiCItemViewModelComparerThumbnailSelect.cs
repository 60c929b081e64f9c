/*
 * Matches a thumbnail-select view model to its data entry. Both as casts must succeed, and then
 * m_eThumbnailSelect must equal ThumbnailSelect; otherwise the result is false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerThumbnailSelect : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCThumbnailSelectInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCThumbnailSelectInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSThumbnailSelectInfo itemDataModel = y as VelleVan.Consts.SiSThumbnailSelectInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_eThumbnailSelect == itemViewModel.ThumbnailSelect);
        }
    }
}
