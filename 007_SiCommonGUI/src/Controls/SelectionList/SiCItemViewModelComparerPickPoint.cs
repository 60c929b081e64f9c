/*
 * Matches a pick-point view model to its data entry by ID. Both IDs are turned into strings with
 * +"" and compared ignoring case. For example, 7 and 7 become "7" and "7" and match, even if the
 * two fields have different numeric types.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerPickPoint : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCPickPointInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCPickPointInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSPickPointInfo itemDataModel = y as VelleVan.Consts.SiSPickPointInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (string.Compare(itemDataModel.m_uiID+"", itemViewModel.ID+"", true) == 0);
        }
    }
}
