/*
 * Matches a shade-color view model to its data entry by ID. Both as casts must succeed, and then
 * m_nID must equal ID; otherwise the result is false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerShadeColor : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCShadeColorInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCShadeColorInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSShadeColorInfo itemDataModel = y as VelleVan.Consts.SiSShadeColorInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_nID == itemViewModel.ID);
        }
    }
}
