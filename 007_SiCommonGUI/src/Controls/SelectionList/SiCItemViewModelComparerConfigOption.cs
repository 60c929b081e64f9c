/*
 * Matches a config-option view model to its data entry. The as casts turn a null or foreign
 * argument into false; otherwise m_eOption must equal Option with the == operator.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerConfigOption : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCConfigOptionInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCConfigOptionInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSConfigOptionInfo itemDataModel = y as VelleVan.Consts.SiSConfigOptionInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_eOption == itemViewModel.Option);
        }
    }
}
