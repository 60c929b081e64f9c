/*
 * Builds a SiSBlockInfo from a selected block item, copying ID, attributes, names and checkbox
 * state, and attaches it as m_BlockInfo. A null item or response, or any other item type, returns
 * false and leaves the response as it was.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.ViewModel;
using System;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCBlockInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCBlockInfoViewModel blockInfoModel = item as SiCBlockInfoViewModel;
      if (blockInfoModel != null)
      {
        SiSBlockInfo info = new SiSBlockInfo();
        info.nID           = blockInfoModel.ID;
        info.nAttrs        = blockInfoModel.Attrs;
        // The ?? operator turns each null name into String.Empty, so all three string fields reach
        // the response non-null.
        info.sBlockCompanyName = blockInfoModel.BlockCompanyName ?? String.Empty;
        info.sBlockMaterialName= blockInfoModel.BlockMaterialName ?? String.Empty;
        info.sName         = blockInfoModel.Name ?? String.Empty;
        info.m_tsShowCheckbox = blockInfoModel.ShowCheckbox;

        info.m_tsShowCheckbox = null;
        // The checked state comes from the view model.
        info.m_tsIsChecked = blockInfoModel.IsChecked;

        response.m_BlockInfo = info;

        return true;
      }

      return false;
    }
  }
}
