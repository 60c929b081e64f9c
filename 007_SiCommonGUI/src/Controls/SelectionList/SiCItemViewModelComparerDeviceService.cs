/*
 * Matches a device-service config view model to its data entry by device type. Both as casts must
 * succeed, and then m_eDeviceType must equal DeviceType, so every entry with that device type
 * matches the same view model.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerDeviceService : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCConfigDeviceServiceInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCConfigDeviceServiceInfoViewModel; //<viewmodel 
            VelleVan.Consts.SiSConfigDeviceServiceInfo itemDataModel = y as VelleVan.Consts.SiSConfigDeviceServiceInfo; //< data model

            return (itemViewModel != null && itemDataModel != null) && (itemDataModel.m_eDeviceType == itemViewModel.DeviceType);
        }
    }
}
