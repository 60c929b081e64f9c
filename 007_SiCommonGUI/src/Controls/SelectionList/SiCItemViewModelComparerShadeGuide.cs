/*
 * Matches a shade-guide view model to its data entry with the same ID rule as the shade-group
 * comparer. Both as casts must succeed, and m_nID must equal ID.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerShadeGuide : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCShadeGuideInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCShadeGuideInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSShadeGuideInfo itemDataModel = y as VelleVan.Consts.SiSShadeGuideInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_nID == itemViewModel.ID);
        }
    }
}
