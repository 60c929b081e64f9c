/*
 * Copies the implant ID of a selected implant item into a new SiSImplantInfo and attaches it to
 * the response as m_ImplantInfo. A null item or response, or any other item type, returns false
 * and the response stays unchanged.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCImplantInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCImplantInfoViewModel implantInfoModel = item as SiCImplantInfoViewModel;
      if (implantInfoModel != null)
      {
        SiSImplantInfo implantInfo = new SiSImplantInfo();
        implantInfo.m_uiImplantID = implantInfoModel.ImplantID;

        response.m_ImplantInfo = implantInfo;
        return true;
      }

      return false;
    }
  }
}
