/*
 * Writes the mill mode of a selected mill mode item onto the response and always marks it as
 * selected. Choosing a mode again therefore never deselects it. A null item or response, or
 * another item type, returns false.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCMillModeInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCMillModeInfoViewModel modeInfoModel = item as SiCMillModeInfoViewModel;
      if (modeInfoModel != null)
      {
        response.m_eMillMode = modeInfoModel.MillMode;
        response.isSelected = true;
        return true;
      }

      return false;
    }
  }
}
