/*
 * Builds a new m_ConfigOptionInfo on the response from a selected config option item. The option,
 * the detail-view flag and both bool values are copied directly. The custom data strings and the
 * three default database paths are copied only when non-null. A null item or response, or another
 * item type, returns false.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCConfigOptionInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCConfigOptionInfoViewModel configOptionInfoModel = item as SiCConfigOptionInfoViewModel;
      if (configOptionInfoModel != null)
      {
        response.m_ConfigOptionInfo = new SiSConfigOptionInfo();
        response.m_ConfigOptionInfo.m_eOption = configOptionInfoModel.Option;
        response.m_ConfigOptionInfo.m_additionalBoolValue = configOptionInfoModel.AdditionalBoolValue;
        response.m_ConfigOptionInfo.m_bIsDetailView = configOptionInfoModel.IsDetailView;
        response.m_ConfigOptionInfo.m_boolValue = configOptionInfoModel.BoolValue;
        // Each of the five string fields follows the same rule. A null source string leaves that
        // field at the default of the freshly created SiSConfigOptionInfo, while the other fields
        // are still filled.
        if (configOptionInfoModel.CustomData != null)
        {
          response.m_ConfigOptionInfo.m_sCustomData = configOptionInfoModel.CustomData;
        }
        if (configOptionInfoModel.CustomData2 != null)
        {
          response.m_ConfigOptionInfo.m_sCustomData2 = configOptionInfoModel.CustomData2;
        }
        if (configOptionInfoModel.DefaultPathPatientDB != null)
        {
          response.m_ConfigOptionInfo.m_sDefaultPathPatientDB = configOptionInfoModel.DefaultPathPatientDB;
        }
        if (configOptionInfoModel.DefaultPathBlankDB != null)
        {
          response.m_ConfigOptionInfo.m_sDefaultPathBlankDB = configOptionInfoModel.DefaultPathBlankDB;
        }
        if (configOptionInfoModel.DefaultPathToolDB != null)
        {
          response.m_ConfigOptionInfo.m_sDefaultPathToolDB = configOptionInfoModel.DefaultPathToolDB;
        }
        return true;
      }
      return false;
    }
  }
}
