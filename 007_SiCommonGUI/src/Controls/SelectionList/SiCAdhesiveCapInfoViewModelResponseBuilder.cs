/*
 * Copies the adhesive cap ID of a selected adhesive cap item into a new info object and stores it
 * as the response's m_AdhesiveCapInfo. A null item or response, or an item of another type,
 * returns false and leaves the response unchanged. Success returns true.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCAdhesiveCapInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCAdhesiveCapInfoViewModel adhesiveCapInfoModel = item as SiCAdhesiveCapInfoViewModel;
      if (adhesiveCapInfoModel != null)
      {
        SiSAdhesiveCapInfo info = new SiSAdhesiveCapInfo();
        info.m_uiAdhesiveCapID = adhesiveCapInfoModel.AdhesiveCapID;
        response.m_AdhesiveCapInfo = info;

        return true;
      }

      return false;
    }
  }
}
