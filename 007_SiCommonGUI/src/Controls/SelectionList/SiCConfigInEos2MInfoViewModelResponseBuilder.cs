using FenraNo.SelectionList;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCConfigInEos2MInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    /// <summary>
    /// Never checks the item type: any non-null item gets an empty info object and returns true.
    /// </summary>
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }

      response.m_ConfigInEos2MInfo = new SiSConfigInEos2MInfo();
      return true;
    }
  }
}
