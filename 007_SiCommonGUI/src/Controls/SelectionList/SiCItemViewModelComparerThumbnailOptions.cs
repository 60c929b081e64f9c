/*
 * Matches a thumbnail-options view model to its data entry. Both as casts must succeed, and then
 * m_eThumbnailOptions must equal ThumbnailOptions with ==; a null or foreign argument returns
 * false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerThumbnailOptions : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCThumbnailOptionsInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCThumbnailOptionsInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSThumbnailOptionsInfo itemDataModel = y as VelleVan.Consts.SiSThumbnailOptionsInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_eThumbnailOptions == itemViewModel.ThumbnailOptions);
        }
    }
}
