/*
 * Uses the same serial-number match as for MCL, but for MCXL types. string.Compare with ignoreCase
 * true returns 0 for "x1" against "X1", and also for two null serial numbers. A failed as cast
 * gives false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerDeviceMCXL : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCDeviceConfigurationMCXLViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCDeviceConfigurationMCXLViewModel; //<viewmodel
            VelleVan.Consts.SiSDeviceConfigurationMCXL itemDataModel = y as VelleVan.Consts.SiSDeviceConfigurationMCXL; //< data model

            return (itemViewModel != null) && (itemDataModel != null) && (string.Compare(itemDataModel.m_sSerialNumber, itemViewModel.SerialNumber,true) == 0);
        }
    }
}
