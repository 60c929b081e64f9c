/*
 * Fills a new m_ConfigCCTCamInfo on the response from a selected camera config item: the
 * description plus the sound, shade detection and calibration notification flags. A null item or
 * response, or another item type, returns false and the response stays unchanged.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCConfigCCTCamInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCConfigCCTCamInfoViewModel configCCTCamInfoModel = item as SiCConfigCCTCamInfoViewModel;
      if (configCCTCamInfoModel != null)
      {
        response.m_ConfigCCTCamInfo = new SiSConfigCCTCamInfo();
        // Only a non-null description overwrites m_sDescription; a null one leaves the new
        // object's own value. The three flags are copied in every case.
        if (configCCTCamInfoModel.Description != null)
        {
          response.m_ConfigCCTCamInfo.m_sDescription = configCCTCamInfoModel.Description;
        }
        response.m_ConfigCCTCamInfo.m_bPlaySound = configCCTCamInfoModel.PlaySound;
        response.m_ConfigCCTCamInfo.m_bShadeDetectionEnabled = configCCTCamInfoModel.ShadeDetectionEnabled;
        response.m_ConfigCCTCamInfo.m_bCalibrationNotificationEnabled = configCCTCamInfoModel.CalibrationNotificationEnabled;
        return true;
      }
      return false;
    }
  }
}
