/*
 * Holds two comparers for the two config-in variants, and each matches by type alone. Both as
 * casts must succeed, and then the result is true without comparing any field, so every pair of
 * the right types matches.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerConfigInEos2M : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCConfigInEos2MInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCConfigInEos2MInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSConfigInEos2MInfo itemDataModel = y as VelleVan.Consts.SiSConfigInEos2MInfo; //< data model

            if (itemViewModel != null && itemDataModel != null)
                return true;

            return false;
        }
    }

    /// <summary>
    /// Uses the same type-only rule as the comparer above, but for the Blue view model and data
    /// types. Pairing one variant's view model with the other variant's data entry yields false.
    /// </summary>
    class SiCItemViewModelComparerConfigInEosBlue : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCConfigInEosBlueInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCConfigInEosBlueInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSConfigInEosBlueInfo itemDataModel = y as VelleVan.Consts.SiSConfigInEosBlueInfo; //< data model

            if (itemViewModel != null && itemDataModel != null)
                return true;

            return false;
        }
    }
}
