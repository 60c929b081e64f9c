/*
 * Copies a SiCConfigQCCCamInfoViewModel's description and its three flags into a fresh
 * SiSConfigQCCCamInfo on the response, returning true only when the item is that view model.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
	internal class SiCConfigQCCCamInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
	{
		#region Public Methods
		public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
		{
			// A null item or null response returns false before anything is written to the
			// response.
			if (item == null || response == null)
			{
				return false;
			}

			// set response only for SiCConfigQCCCamInfoViewModel
			SiCConfigQCCCamInfoViewModel viewItem = item as SiCConfigQCCCamInfoViewModel;
			// Any other item type skips the block, leaving m_ConfigQCCCamInfo unchanged, and
			// returns false; a match always replaces it with a new object.
			if (viewItem != null)
			{
				// create item
				response.m_ConfigQCCCamInfo = new SiSConfigQCCCamInfo();

				// set only modified properties
				if (viewItem.Description != null)
					response.m_ConfigQCCCamInfo.m_sDescription = viewItem.Description;

				// set always
				response.m_ConfigQCCCamInfo.m_bPlaySound = viewItem.PlaySound;
				response.m_ConfigQCCCamInfo.m_bShadeDetectionEnabled = viewItem.ShadeDetectionEnabled;
				response.m_ConfigQCCCamInfo.m_bCalibrationNotificationEnabled = viewItem.CalibrationNotificationEnabled;

				// build was successful
				return true;
			}

			// no build
			return false;
		}
		#endregion
	}
}
