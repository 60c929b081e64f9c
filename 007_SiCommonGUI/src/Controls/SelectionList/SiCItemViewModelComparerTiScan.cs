/*
 * Matches a TiScan view model to its data entry by ID. Both as casts must succeed, and then
 * m_uiTiScanID must equal TiScanID; otherwise the result is false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerTiScan : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCTiScanInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCTiScanInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSTiScanInfo itemDataModel = y as VelleVan.Consts.SiSTiScanInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_uiTiScanID == itemViewModel.TiScanID);
        }
    }
}
