/*
 * Wraps the CAM job info of an archived blank for display. It exposes the job's GUIDs, name,
 * processing time and state, and builds one numbered view model for each placed item.
 * GetSearchResultCount escapes the word once, counts literal matches in the display name, and then
 * adds the matches found in each placed item through the private helper. That helper passes the
 * word to Regex unchanged, so it depends on this earlier escaping.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using FenraNo.Manager;

using SiManagedCAMServerWrapper;

using SiCAMManagedStructures;
using static SiCManagement;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
	public class SiCCAMJobOfArchivedBlankInfoViewModel
	{
		public SiCCAMJobOfArchivedBlankInfoViewModel(SManagedCamJobInfo jobInfo)
		{
			_jobInfo = jobInfo;
			_placedItems = new();
			// Because itemNumber is pre-incremented, the numbering starts at 1. Three placed items
			// get the numbers 1, 2 and 3, in the order of m_PlacedItems.
			uint itemNumber = 0;
			foreach (SManagedCamRestorationInfo item in _jobInfo.m_PlacedItems)
			{
				_placedItems.Add(new SiCPlacedItemViewModel(item, ++itemNumber));
			}
		}

		public string JobGUID => _jobInfo.m_sJobGUID;

		public string BlankGUID => _jobInfo.m_sBlankGUID;

		public string DisplayName => _jobInfo.m_sDisplayName;

		public DateTime ProcessedAt => _jobInfo.m_ProcessedAt;

		public SiEProductionState ProductionState => _jobInfo.m_eProductionState;

		/// <summary>
		/// Returns the list built in the constructor itself, so changes a caller makes to it are
		/// visible to the search.
		/// </summary>
		public List<SiCPlacedItemViewModel> PlacedItems => _placedItems;

		/// <summary>
		/// Counts matches over each placed item's dentist, patient, material, device, restoration
		/// type and height text. The word, escaped by the caller, is matched literally against
		/// lowercased text.
		/// </summary>
		private uint GetSearchResultCountInPlacedItems(string word)
		{
			uint searchCountInPlacedItems = 0;
			foreach (SiCPlacedItemViewModel placedItem in _placedItems)
			{
				searchCountInPlacedItems += (uint)Regex.Matches(placedItem.Dentist.ToLower(), word).Count;
				searchCountInPlacedItems += (uint)Regex.Matches(placedItem.Patient.ToLower(), word).Count;
				searchCountInPlacedItems += (uint)Regex.Matches(placedItem.MaterialName.ToLower(), word).Count;
				// A converter result is searched only when it is a string. A null or non-string
				// result adds nothing for that field.
				if (_deviceConverter.Convert(placedItem.DeviceType, typeof(string), null, null) is string deviceType)
				{
					searchCountInPlacedItems += (uint)Regex.Matches(deviceType.ToLower(), word).Count;
				}
				// The translation key is "IDS_" followed by the enum value's name. Only a string
				// result is searched.
				if (SiCLanguageManager.TranslateString("IDS_" + placedItem.StackRestorationType.ToString()) is string stackRestorationType)
				{
					searchCountInPlacedItems += (uint)Regex.Matches(stackRestorationType.ToLower(), word).Count;
				}
				// The optimized height is formatted with the "mm" parameter, so the search sees
				// the same size text that is displayed.
				if (_blockSizeConverter.Convert(placedItem.HeightOptimized, typeof(string), "mm", null) is string blockSizeString)
				{
					searchCountInPlacedItems += (uint)Regex.Matches(blockSizeString.ToLower(), word).Count;
				}
			}
			return searchCountInPlacedItems;
		}

		public uint GetSearchResultCount(string word)
		{
			// The word is escaped here, before the display name and placed items are searched, so
			// every match is a literal one.
			word = Regex.Escape(word);
			uint searchCount = 0;
			if (DisplayName != null)
			{
				searchCount += (uint)Regex.Matches(DisplayName.ToLower(), word).Count;
			}
			searchCount += GetSearchResultCountInPlacedItems(word);
			return searchCount;
		}

		/// <summary>
		/// These converters are static, so all instances share them.
		/// </summary>
		private static Converter.SiCDeviceToResourceConverterExtension _deviceConverter = new();
		private static Converter.SiCBlockSizeToStringConverter _blockSizeConverter = new();

		// MEMBERS
		private SManagedCamJobInfo _jobInfo;
		private List<SiCPlacedItemViewModel> _placedItems;
	}
}
