/*
 * Matches an adhesive-cap view model to its data entry. A null or wrongly typed argument makes the
 * as cast return null and the result false; otherwise equal m_uiAdhesiveCapID and AdhesiveCapID
 * decide.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerAdhesiveCap : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCAdhesiveCapInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCAdhesiveCapInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSAdhesiveCapInfo itemDataModel = y as VelleVan.Consts.SiSAdhesiveCapInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_uiAdhesiveCapID == itemViewModel.AdhesiveCapID);
        }
    }
}
