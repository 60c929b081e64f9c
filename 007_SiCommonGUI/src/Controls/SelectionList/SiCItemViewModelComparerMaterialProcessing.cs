/*
 * Matches a material-processing view model to its data entry. A failed as cast on either argument
 * gives false. Otherwise eProcessingMode decides through its own Equals against ProcessingMode,
 * not through ==.
 */
using System;

namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerMaterialProcessing : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCMaterialProcessingViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCMaterialProcessingViewModel; //<viewmodel
            VelleVan.Consts.SiSMaterialProcessing itemDataModel = y as VelleVan.Consts.SiSMaterialProcessing; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.eProcessingMode.Equals(itemViewModel.ProcessingMode));
        }
    }
}
