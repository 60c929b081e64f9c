/*
 * Matches a patient view model to a patient data entry by UUID. string.Compare ignores case here,
 * so the same UUID written in upper or lower case matches. A failed as cast gives false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerPatient : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCPatientViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCPatientViewModel; //<viewmodel
            VelleVan.Consts.SiSPatient itemDataModel = y as VelleVan.Consts.SiSPatient; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (string.Compare(itemDataModel.m_sUUID, itemViewModel.UUID,true) == 0);
        }
    }
}
