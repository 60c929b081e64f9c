/*
 * Matches a parameter-group item view model to its data entry by group type. Both as casts must
 * succeed, and then m_eParameterGroupType must equal ParameterGroupType; otherwise the result is
 * false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerParameterGroup : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCParameterGroupItemInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCParameterGroupItemInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSParameterGroupItemInfo itemDataModel = y as VelleVan.Consts.SiSParameterGroupItemInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_eParameterGroupType == itemViewModel.ParameterGroupType);
        }
    }
}
