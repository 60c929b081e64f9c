/*
 * Wraps the CEREC guide type of a selected guide type item in a new SiSCerecGuideTypeInfo and
 * stores it on the response as m_CerecGuideTypeInfo. A null item or response, or an item of
 * another view model type, returns false without any change to the response. Success returns true.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCCerecGuideTypeInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCCerecGuideTypeInfoViewModel cerecGuideTypeInfoModel = item as SiCCerecGuideTypeInfoViewModel;
      if (cerecGuideTypeInfoModel != null)
      {
        SiSCerecGuideTypeInfo cerecGuideTypeInfo = new SiSCerecGuideTypeInfo();
        cerecGuideTypeInfo.m_eCerecGuideType = cerecGuideTypeInfoModel.CerecGuideType;

        response.m_CerecGuideTypeInfo = cerecGuideTypeInfo;
        return true;
      }

      return false;
    }
  }
}
