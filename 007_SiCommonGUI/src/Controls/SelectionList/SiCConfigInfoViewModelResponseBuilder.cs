/*
 * Writes the config value of a selected config item onto the response's m_eConfig field. A null
 * item or response, or any other item type, returns false and leaves the field unchanged.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCConfigInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCConfigInfoViewModel configInfoModel = item as SiCConfigInfoViewModel;

      if (configInfoModel != null)
      {
        response.m_eConfig = configInfoModel.Config;
        return true;
      }

      return false;
    }
  }
}
