/*
 * Matches a mill-stack-export view model to its data entry by the stack-export value. A null or
 * wrongly typed argument gives false; otherwise m_eStackExport must equal StackExport.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerMillStackExport : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCMillStackExportInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCMillStackExportInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSMillStackExportInfo itemDataModel = y as VelleVan.Consts.SiSMillStackExportInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_eStackExport == itemViewModel.StackExport);
        }
    }
}
