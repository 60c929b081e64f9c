/*
 * Copies the serial number of a selected MCL device configuration item into a new
 * SiSDeviceConfigurationMCL and attaches it as m_DeviceConfigurationMCL. A null item or response,
 * or an item of another type, returns false and leaves the response untouched.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCDeviceConfigurationMCLViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCDeviceConfigurationMCLViewModel deviceConfigurationMCLModel = item as SiCDeviceConfigurationMCLViewModel;
      if (deviceConfigurationMCLModel != null)
      {
        SiSDeviceConfigurationMCL info = new SiSDeviceConfigurationMCL();
        info.m_sSerialNumber = deviceConfigurationMCLModel.SerialNumber;
        response.m_DeviceConfigurationMCL = info;

        return true;
      }

      return false;
    }
  }
}
