/*
 * Matches a thumbnail-modify view model to its data entry. A null or wrongly typed argument gives
 * false through the as casts; otherwise m_eThumbnailModify must equal ThumbnailModify.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerThumbnailModify : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCThumbnailModifyInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCThumbnailModifyInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSThumbnailModifyInfo itemDataModel = y as VelleVan.Consts.SiSThumbnailModifyInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_eThumbnailModify == itemViewModel.ThumbnailModify);
        }
    }
}
