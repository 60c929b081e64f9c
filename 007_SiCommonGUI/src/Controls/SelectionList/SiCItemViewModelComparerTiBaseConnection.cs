/*
 * Matches a Ti base connection view model to its data entry by connection ID. Both as casts must
 * succeed, and then m_uiTiBaseConnectionID must equal TiBaseConnectionID; otherwise the result is
 * false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerTiBaseConnection : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCTiBaseConnectionInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCTiBaseConnectionInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSTiBaseConnectionInfo itemDataModel = y as VelleVan.Consts.SiSTiBaseConnectionInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_uiTiBaseConnectionID == itemViewModel.TiBaseConnectionID);
        }
    }
}
