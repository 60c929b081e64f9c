/*
 * Matches a material view model to a material data entry. After both as casts succeed,
 * m_uiMaterialID must equal MaterialID; a null or foreign argument returns false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerMaterial : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCMaterialViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCMaterialViewModel; //<viewmodel
            VelleVan.Consts.SiSMaterial itemDataModel = y as VelleVan.Consts.SiSMaterial; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_uiMaterialID == itemViewModel.MaterialID);
        }
    }
}
