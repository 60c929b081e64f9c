/*
 * Matches a stack-block view model to its data entry by string ID. string.Compare ignores case
 * here, so "a1" matches "A1". A failed as cast on either argument gives false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerStackBlockInfo : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCStackBlockInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCStackBlockInfoViewModel; //<view model
            VelleVan.Consts.SiSStackBlockInfo itemDataModel = y as VelleVan.Consts.SiSStackBlockInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (string.Compare(itemDataModel.m_sID, itemViewModel.ID,true) == 0);
        }
    }
}
