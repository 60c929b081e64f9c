/*
 * Matches an implant view model to its data entry by implant ID. A null or wrongly typed argument
 * makes the as cast yield null and the result false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerImplant : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCImplantInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCImplantInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSImplantInfo itemDataModel = y as VelleVan.Consts.SiSImplantInfo; //<data model

            return (itemViewModel != null && itemDataModel != null) && (itemDataModel.m_uiImplantID == itemViewModel.ImplantID);
        }
    }
}
