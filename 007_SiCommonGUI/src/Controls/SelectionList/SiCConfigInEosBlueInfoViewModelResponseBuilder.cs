/*
 * Builds a new m_ConfigInEosBlueInfo on the response from a selected config item. It copies the
 * baud rate list, the COM port list, the description and the chosen baud rate. A null item or
 * response, or a different item type, returns false.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCConfigInEosBlueInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCConfigInEosBlueInfoViewModel configInEosBlueInfoModel = item as SiCConfigInEosBlueInfoViewModel;
      if (configInEosBlueInfoModel != null)
      {
        response.m_ConfigInEosBlueInfo = new SiSConfigInEosBlueInfo();
        // Each list is assigned only when non-null; a null list leaves the field at the new info
        // object's own value.
        if (configInEosBlueInfoModel.BaudrateList != null)
        {
          response.m_ConfigInEosBlueInfo.m_aBaudrateList = configInEosBlueInfoModel.BaudrateList;
        }
        if (configInEosBlueInfoModel.COMPortList != null)
        {
          response.m_ConfigInEosBlueInfo.m_aCOMPortList = configInEosBlueInfoModel.COMPortList;
        }
        // Unlike the lists, the description and baud rate are copied without a null check.
        response.m_ConfigInEosBlueInfo.m_sDescription = configInEosBlueInfoModel.Description;
        response.m_ConfigInEosBlueInfo.m_uBaudrate = configInEosBlueInfoModel.UBaudrate;

        return true;
      }
      return false;
    }
  }
}
