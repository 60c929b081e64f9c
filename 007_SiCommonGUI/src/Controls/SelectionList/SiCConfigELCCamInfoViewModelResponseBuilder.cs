/*
 * Fills the camera configuration part of a selection list response from its view model and returns
 * true. It returns false and leaves the response untouched when the item or response is null, or
 * when the item is not that view model.
 */
using FenraNo.SelectionList;
using SiCommonGUI.ViewModel.Data;
using VelleVan.Consts;
using NLog;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Response builder for the <see cref="SiCConfigELCCamInfoViewModel"/> (ConfigELCCam).
    /// </summary>
    internal class SiCConfigELCCamInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if(item == null || response == null) { return false; }
            var info = item as SiCConfigELCCamInfoViewModel;

            if(info == null) { return false; }

            // A new info object replaces any earlier one, so description and sound list keep its
            // defaults when the view model holds null. Volume level, sound ids and the
            // enable-hints flag are not copied.
            response.m_ConfigELCCamInfo = new SiSConfigELCCamInfo();

            if (info.Description != null)
            {
                response.m_ConfigELCCamInfo.m_sDescription = info.Description;
            }

            if (info.SoundList != null)
            {
                response.m_ConfigELCCamInfo.m_SoundList = info.SoundList;
            }

            response.m_ConfigELCCamInfo.m_bPlaySound = info.PlaySound;
            response.m_ConfigELCCamInfo.m_tsAcquisitionHints = info.AcquisitionHints;
            response.m_ConfigELCCamInfo.m_sLastCalibration = info.LastCalibration;
            response.m_ConfigELCCamInfo.m_tsIsAutoStartActive = info.IsAutoStartActive;

            return true;
        }
    }
}
