/*
 * Matches a multiblock adapter item view model to its data entry by position. Both as casts must
 * succeed, and then m_eItemPos must equal ItemPos, so two items at the same position would both
 * match.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerMultiblockAdapterItemInfo : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCMultiblockAdapterItemInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCMultiblockAdapterItemInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSMultiblockAdapterItemInfo itemDataModel = y as VelleVan.Consts.SiSMultiblockAdapterItemInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_eItemPos == itemViewModel.ItemPos);
        }
    }
}
