/*
 * Decides whether a selection-list item and a list-info entry describe the same acquisition-area
 * calculation. Both arguments are cast with as, so a null or wrongly typed argument yields false.
 * Otherwise AreaType must equal m_eAreaType through Equals.
 */
using System;

namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerAcqAreaCalculation : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCAcqAreaCalculationInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCAcqAreaCalculationInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSAcqAreaCalculationInfo  itemDataModel = y as VelleVan.Consts.SiSAcqAreaCalculationInfo; //< data model

            if (itemViewModel != null && itemDataModel != null)
                return itemViewModel.AreaType.Equals(itemDataModel.m_eAreaType);

            return false;
        }
    }
}
