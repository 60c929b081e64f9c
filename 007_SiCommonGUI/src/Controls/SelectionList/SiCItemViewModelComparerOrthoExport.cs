/*
 * Matches an ortho-export view model to its data entry by item function. A null or wrongly typed
 * argument gives false; otherwise m_eItemFunction must equal ItemFunction.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerOrthoExport : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCOrthoExportInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCOrthoExportInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSOrthoExportInfo itemDataModel = y as VelleVan.Consts.SiSOrthoExportInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_eItemFunction == itemViewModel.ItemFunction);
        }
    }
}
