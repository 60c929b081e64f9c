/*
 * Matches a scan-body-type view model to its data entry by type. A null or wrongly typed argument
 * gives false through the as casts; otherwise m_eScanbodyType must equal ScanbodyType.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerScanbodyType : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCScanbodyTypeInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCScanbodyTypeInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSScanbodyTypeInfo itemDataModel = y as VelleVan.Consts.SiSScanbodyTypeInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_eScanbodyType == itemViewModel.ScanbodyType);
        }
    }
}
