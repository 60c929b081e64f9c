/*
 * Matches a Ti base company view model to its data entry by ID. After both as casts succeed,
 * m_uiID must equal ID; a null or wrongly typed argument returns false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerTiBaseCompany : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCTiBaseCompanyInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCTiBaseCompanyInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSTiBaseCompanyInfo itemDataModel = y as VelleVan.Consts.SiSTiBaseCompanyInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_uiID == itemViewModel.ID);
        }
    }
}
