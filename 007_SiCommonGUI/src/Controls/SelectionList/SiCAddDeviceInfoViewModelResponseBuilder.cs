using FenraNo.SelectionList;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCAddDeviceInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    /// <summary>
    /// Never checks the item type: any non-null item gets an empty add device response and returns
    /// true.
    /// </summary>
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      response.m_AddDeviceInfoResponse = new SiSAddDeviceInfoResponse();
      return true;
    }
  }
}
