/*
 * Copies the serial number of a selected MCXL device configuration item into a new
 * SiSDeviceConfigurationMCXL and attaches it as m_DeviceConfigurationMCXL. A null item or
 * response, or any other item type, returns false and the response is not modified. Success
 * returns true.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCDeviceConfigurationMCXLViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCDeviceConfigurationMCXLViewModel deviceConfigurationMCXLModel = item as SiCDeviceConfigurationMCXLViewModel;
      if (deviceConfigurationMCXLModel != null)
      {
        SiSDeviceConfigurationMCXL info = new SiSDeviceConfigurationMCXL();
        info.m_sSerialNumber = deviceConfigurationMCXLModel.SerialNumber;
        response.m_DeviceConfigurationMCXL = info;

        return true;
      }

      return false;
    }
  }
}
