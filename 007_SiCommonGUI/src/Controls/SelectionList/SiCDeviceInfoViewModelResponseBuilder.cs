/*
 * Writes the serial number of a selected device item straight onto the response's
 * m_uiMillDeviceSerialNo field. A null item or response, or another item type, returns false and
 * leaves that field unchanged.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCDeviceInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCDeviceInfoViewModel deviceInfoModel = item as SiCDeviceInfoViewModel;
      if (deviceInfoModel != null)
      {
        response.m_uiMillDeviceSerialNo = deviceInfoModel.SerialNumber;
        return true;
      }
      return false;
    }
  }
}
