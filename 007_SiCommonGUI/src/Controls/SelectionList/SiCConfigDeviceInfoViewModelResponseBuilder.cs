/*
 * Writes the device serial number and device type of a selected config device item straight onto
 * two response fields. A null item or response, or any other item type, returns false. In that
 * case neither field is written.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCConfigDeviceInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCConfigDeviceInfoViewModel configDeviceInfoModel = item as SiCConfigDeviceInfoViewModel;
      if (configDeviceInfoModel != null)
      {
        response.m_uiDeviceSerialNo = configDeviceInfoModel.DeviceSerialNo;
        response.m_eConfigDeviceType = configDeviceInfoModel.DeviceType;
        return true;
      }
      return false;
    }

  }
}
