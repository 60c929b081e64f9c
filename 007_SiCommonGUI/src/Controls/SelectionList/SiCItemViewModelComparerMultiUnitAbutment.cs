/*
 * Matches a multi-unit abutment view model to its data entry by ID. Both as casts must succeed,
 * and then m_uiMultiUnitAbutmentID must equal MultiUnitAbutmentID; any null or foreign argument
 * returns false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerMultiUnitAbutment : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCMultiUnitAbutmentInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCMultiUnitAbutmentInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSMultiUnitAbutmentInfo itemDataModel = y as VelleVan.Consts.SiSMultiUnitAbutmentInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_uiMultiUnitAbutmentID == itemViewModel.MultiUnitAbutmentID);
        }
    }
}
