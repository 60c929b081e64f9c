/*
 * Matches a mill-options view model to its data entry. After both as casts succeed, eMillOptions
 * must equal MillOptions with ==; otherwise the result is false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerMillOptions : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCMillOptionsInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCMillOptionsInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSMillOptionsInfo itemDataModel = y as VelleVan.Consts.SiSMillOptionsInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.eMillOptions == itemViewModel.MillOptions);
        }
    }
}
