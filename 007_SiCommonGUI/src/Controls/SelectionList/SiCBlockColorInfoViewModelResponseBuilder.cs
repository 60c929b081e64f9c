/*
 * Writes the block color ID of a selected block color item straight onto the response's
 * m_uiBlockColorID field, with no nested info object. A null item or response, or any other item
 * type, yields false and leaves the response unchanged.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCBlockColorInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCBlockColorInfoViewModel blockColorInfoModel = item as SiCBlockColorInfoViewModel;
      if (blockColorInfoModel != null)
      {
        response.m_uiBlockColorID = blockColorInfoModel.BlockColorID;
        return true;
      }
      return false;
    }
  }
}
