/*
 * Matches config-archive view models to archive data entries by type alone. When both as casts
 * succeed the result is true and no field is compared, so any two objects of these types match.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerArchiveInfo : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCConfigArchiveInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCConfigArchiveInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSConfigArchiveInfo itemDataModel = y as VelleVan.Consts.SiSConfigArchiveInfo; //< data model

            if (itemViewModel != null && itemDataModel != null)
                return true;

            return false;
        }
    }
}
