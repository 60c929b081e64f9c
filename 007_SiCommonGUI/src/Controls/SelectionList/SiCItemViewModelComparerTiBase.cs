/*
 * Matches a Ti base view model to its data entry by ID. Both as casts must succeed, and then
 * m_uiTiBaseID must equal TiBaseID; otherwise the result is false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerTiBase : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCTiBaseInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCTiBaseInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSTiBaseInfo itemDataModel = y as VelleVan.Consts.SiSTiBaseInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_uiTiBaseID == itemViewModel.TiBaseID);
        }
    }
}
