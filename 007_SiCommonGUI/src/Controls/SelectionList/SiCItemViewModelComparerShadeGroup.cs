/*
 * Matches a shade-group view model to its data entry by ID. After both as casts succeed, m_nID
 * must equal ID; a null or foreign argument returns false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerShadeGroup : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCShadeGroupInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCShadeGroupInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSShadeGroupInfo itemDataModel = y as VelleVan.Consts.SiSShadeGroupInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_nID == itemViewModel.ID);
        }
    }
}
