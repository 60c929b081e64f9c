/*
 * Matches a model-generation base-plate view model to its data entry by plate type. Both as casts
 * must succeed, and then m_ePlateType must equal PlateType; otherwise the result is false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerModelGenBase : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCModelGenBasePlateInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCModelGenBasePlateInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSModelGenBasePlateInfo itemDataModel = y as VelleVan.Consts.SiSModelGenBasePlateInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.m_ePlateType == itemViewModel.PlateType);
        }
    }
}
