/*
 * Fills a new m_ConfigBlueCamInfo on the response with the delete-automatically and
 * register-with-all flags and the description of a selected camera config item. The description is
 * copied as is, even when it is null. A null item or response, or another item type, returns
 * false.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCConfigBlueCamInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCConfigBlueCamInfoViewModel configBlueCamInfoModel = item as SiCConfigBlueCamInfoViewModel;
      if (configBlueCamInfoModel != null)
      {
        response.m_ConfigBlueCamInfo = new SiSConfigBlueCamInfo();
        response.m_ConfigBlueCamInfo.m_deleteAutomatically = configBlueCamInfoModel.DeleteAutomatically;
        response.m_ConfigBlueCamInfo.m_registerWithAll = configBlueCamInfoModel.RegisterWithAll;
        response.m_ConfigBlueCamInfo.m_sDescription = configBlueCamInfoModel.Description;
        return true;
      }
      return false;
    }
  }
}
