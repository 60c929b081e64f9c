/*
 * Copies the plugin name of a selected plugin config item into a new m_ConfigPluginInfo on the
 * response. The name is copied even when null. A null item or response, or any other item type,
 * returns false.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCConfigPluginInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCConfigPluginInfoViewModel configPluginInfoModel = item as SiCConfigPluginInfoViewModel;
      if (configPluginInfoModel != null)
      {
        response.m_ConfigPluginInfo = new SiSConfigPluginInfo();
        response.m_ConfigPluginInfo.m_sPluginName = configPluginInfoModel.PluginName;

        return true;
      }

      return false;
    }
  }
}
