/*
 * Matches a one-piece scan-body view model to its data entry by scan-body ID. Both as casts must
 * succeed, and then m_uiScanBodyID must equal ScanBodyID; otherwise the result is false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerScanBodyOnePiece : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCScanBodyOnePieceInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCScanBodyOnePieceInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSScanBodyOnePieceInfo itemDataModel = y as VelleVan.Consts.SiSScanBodyOnePieceInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_uiScanBodyID == itemViewModel.ScanBodyID);
        }
    }
}
