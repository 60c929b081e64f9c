/*
 * Copies the bagel item type of a selected bagel item into a new SiSBagelItemInfo and attaches it
 * to the response as m_BagelItemInfo. A null item or response, or any other item type, returns
 * false and does not modify the response. Success returns true.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCBagelItemInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCBagelItemInfoViewModel userGuideModel = item as SiCBagelItemInfoViewModel;
      if (userGuideModel != null)
      {
        SiSBagelItemInfo info = new SiSBagelItemInfo();
        info.m_eBagelItemType = userGuideModel.BagelItemType;
        response.m_BagelItemInfo = info;

        return true;
      }

      return false;
    }
  }
}
