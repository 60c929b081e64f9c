/*
 * Matches an MCL device-configuration view model to its data entry by serial number.
 * string.Compare ignores case here, so "ab12" matches "AB12". Wrong types or nulls fail the as
 * casts and give false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerDeviceMCL : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCDeviceConfigurationMCLViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCDeviceConfigurationMCLViewModel; //<viewmodel
            VelleVan.Consts.SiSDeviceConfigurationMCL itemDataModel = y as VelleVan.Consts.SiSDeviceConfigurationMCL; //< data model

            return (itemViewModel != null) && (itemDataModel != null) && (string.Compare(itemDataModel.m_sSerialNumber, itemViewModel.SerialNumber,true) == 0);
        }
    }
}
