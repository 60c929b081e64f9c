/*
 * Wraps the implant connection type of a selected item in a new SiSImplantConnectionTypeInfo and
 * stores it on the response as m_ImplantConnectionTypeInfo. A null item or response, or an item
 * that is not this view model type, returns false without touching the response. Success returns
 * true.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCImplantConnectionTypeInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCImplantConnectionTypeInfoViewModel implantConnectionTypeInfoModel = item as SiCImplantConnectionTypeInfoViewModel;
      if (implantConnectionTypeInfoModel != null)
      {
        SiSImplantConnectionTypeInfo implantConnectionTypeInfo = new SiSImplantConnectionTypeInfo();
        implantConnectionTypeInfo.m_eImplantConnectionType = implantConnectionTypeInfoModel.ImplantConnectionType;

        response.m_ImplantConnectionTypeInfo = implantConnectionTypeInfo;
        return true;
      }

      return false;
    }
  }
}
