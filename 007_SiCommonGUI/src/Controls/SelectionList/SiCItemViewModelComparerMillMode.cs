/*
 * Matches a mill-mode view model to its data entry by mode. Both as casts must succeed, and then
 * eMillMode.Equals(MillMode) decides; a null or foreign argument simply returns false.
 */
using System;

namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerMillMode : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCMillModeInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCMillModeInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSMillModeInfo itemDataModel = y as VelleVan.Consts.SiSMillModeInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.eMillMode.Equals(itemViewModel.MillMode));
        }
    }
}
