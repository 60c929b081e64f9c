/*
 * Builds a SiSBlockCompanyInfo from a selected block company item and attaches it to the response.
 * The ID, name and checkbox visibility are copied, and the image ID is copied only when present. A
 * null item or response, or a different item type, returns false.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCBlockCompanyInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCBlockCompanyInfoViewModel blockCompanyInfoModel = item as SiCBlockCompanyInfoViewModel;
      if (blockCompanyInfoModel != null)
      {
        SiSBlockCompanyInfo blockCompanyInfo = new SiSBlockCompanyInfo();

        blockCompanyInfo.m_uiID = blockCompanyInfoModel.ID;
        blockCompanyInfo.m_Name = blockCompanyInfoModel.Name;

        // A null ImageID leaves m_ImageID at the value the new info object starts with.
        if (blockCompanyInfoModel.ImageID != null)
        {
          blockCompanyInfo.m_ImageID = blockCompanyInfoModel.ImageID;
        }

        blockCompanyInfo.m_tsShowCheckbox = blockCompanyInfoModel.ShowCheckbox;
        // The checked state is not taken from the view model here; it is always sent as null.
        blockCompanyInfo.m_tsIsChecked = null;

        response.m_BlockCompanyInfo = blockCompanyInfo;
        return true;
      }

      return false;
    }
  }
}
