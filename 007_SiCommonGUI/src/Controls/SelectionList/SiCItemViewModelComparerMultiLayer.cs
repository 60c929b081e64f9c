/*
 * Matches a restoration-element-selector view model to its data entry by element ID.
 * string.Compare ignores case here, so "Layer1" matches "LAYER1". Two null IDs also compare as 0
 * and match, while a failed as cast gives false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerMultiLayer : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCRestorationElementSelectorInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCRestorationElementSelectorInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSRestorationElementSelectorInfo itemDataModel = y as VelleVan.Consts.SiSRestorationElementSelectorInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (string.Compare(itemDataModel.m_sRestorationElementID, itemViewModel.RestorationElementID,true) == 0);
        }
    }
}
