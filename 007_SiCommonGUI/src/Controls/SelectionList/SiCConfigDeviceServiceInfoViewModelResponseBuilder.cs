/*
 * Copies the device type of a selected device service item into a new SiSConfigDeviceServiceInfo
 * and attaches it to the response as m_DeviceServiceInfo. A null item or response, or an item that
 * is not this view model type, returns false and leaves the response unchanged.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCConfigDeviceServiceInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCConfigDeviceServiceInfoViewModel deviceServiceInfoModel = item as SiCConfigDeviceServiceInfoViewModel;
      if (deviceServiceInfoModel != null)
      {
        SiSConfigDeviceServiceInfo info = new SiSConfigDeviceServiceInfo();
        info.m_eDeviceType = deviceServiceInfoModel.DeviceType;
        response.m_DeviceServiceInfo = info;

        return true;
      }

      return false;
    }
  }
}
