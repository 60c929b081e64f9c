/*
 * Matches a material-class view model to its data entry by ID. Both as casts must succeed, and
 * then m_nID must equal ID; otherwise the result is false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerMaterialClass : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCMaterialClassInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCMaterialClassInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSMaterialClassInfo itemDataModel = y as VelleVan.Consts.SiSMaterialClassInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_nID == itemViewModel.ID);
        }
    }
}
