/*
 * Matches a device view model to a device data entry by serial number. A null or wrongly typed
 * argument gives false through the as casts; otherwise uiSerialNumber must equal SerialNumber.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerDevice : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            SiCommonGUI.ViewModel.Data.SiCDeviceInfoViewModel itemViewModel = x as SiCommonGUI.ViewModel.Data.SiCDeviceInfoViewModel; //<viewmodel
            VelleVan.Consts.SiSDeviceInfo itemDataModel = y as VelleVan.Consts.SiSDeviceInfo; //<data model

            return (itemViewModel != null) && (itemDataModel != null) && (itemDataModel.uiSerialNumber == itemViewModel.SerialNumber);
        }
    }
}
