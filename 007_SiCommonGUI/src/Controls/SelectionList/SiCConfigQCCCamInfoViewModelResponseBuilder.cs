/*
 * Copies the settings of a QCC camera configuration view model into a new info object on the
 * selection-list response message. The return value reports whether anything was written.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCConfigQCCCamInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        public bool BuildResponseMessage(FenraNo.SelectionList.SiISelectionListItem item, ref VelleVan.Consts.SiSMessageWFASelectionListData response)
        {
            if (item == null)
            {
                return false;
            }
            // Both inputs are required, and a false return at this point leaves the response
            // unchanged.
            if (response == null)
            {
                return false;
            }


            // Items of any other type are not converted; they yield false and the response stays
            // unchanged.
            ViewModel.Data.SiCConfigQCCCamInfoViewModel licvm = item as ViewModel.Data.SiCConfigQCCCamInfoViewModel;
            if (licvm != null)
            {
                // A new info object replaces any earlier one on the response, so any field not set
                // below keeps its default.
                response.m_ConfigQCCCamInfo = new VelleVan.Consts.SiSConfigQCCCamInfo();
                // A null description is skipped, leaving m_sDescription at the new object's
                // default.
                if (licvm.Description != null)
                {
                    response.m_ConfigQCCCamInfo.m_sDescription = licvm.Description;
                }
                response.m_ConfigQCCCamInfo.m_bPlaySound = licvm.PlaySound;
                response.m_ConfigQCCCamInfo.m_bShadeDetectionEnabled = licvm.ShadeDetectionEnabled;
                response.m_ConfigQCCCamInfo.m_bCalibrationNotificationEnabled = licvm.CalibrationNotificationEnabled;

                return true;
            }
            return false;
        }
    }
}
