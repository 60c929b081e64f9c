/*
 * Wraps the stack export setting of a selected mill stack export item in a new
 * SiSMillStackExportInfo and stores it as m_MillStackExportInfo. A null item or response, or an
 * item of another view model type, returns false and leaves the response untouched.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCMillStackExportInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCMillStackExportInfoViewModel stackExportInfoModel = item as SiCMillStackExportInfoViewModel;
      if (stackExportInfoModel != null)
      {
        SiSMillStackExportInfo stackExportInfo = new SiSMillStackExportInfo();
        stackExportInfo.m_eStackExport = stackExportInfoModel.StackExport;

        response.m_MillStackExportInfo = stackExportInfo;
        return true;
      }

      return false;
    }
  }
}
