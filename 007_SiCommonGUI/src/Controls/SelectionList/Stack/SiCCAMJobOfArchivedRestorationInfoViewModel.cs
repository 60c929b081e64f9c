/*
 * Holds a GUID comparer for archived restoration view models and a view model for one job linked
 * to an archived restoration. The constructor copies preview, blank, material and color data from
 * the printing job info for printing jobs, or from the blank for other jobs. It copies only when
 * that source is present and IsInitializedViaBlankDB returns true; otherwise those strings stay
 * null and the color stays 0. GetSearchResultCount searches these copied fields together with data
 * read live from the job info.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using SiManagedCAMServerWrapper;
using SiManagedDatabaseWrapper;

using SiCAMManagedStructures;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
	public class SiCArchivedRestorationViewModelGUIDComparer : IEqualityComparer<SiCCAMArchivedRestorationInfoViewModel>
	{
		bool IEqualityComparer<SiCCAMArchivedRestorationInfoViewModel>.Equals(SiCCAMArchivedRestorationInfoViewModel x, SiCCAMArchivedRestorationInfoViewModel y)
		{
			return x.GUID == y.GUID;
		}

		int IEqualityComparer<SiCCAMArchivedRestorationInfoViewModel>.GetHashCode(SiCCAMArchivedRestorationInfoViewModel obj)
		{
			// A null object hashes to 0, and otherwise the hash follows the GUID that Equals
			// compares.
			if (obj == null)
				return 0;
			return obj.GUID.GetHashCode();
		}
	}

	public class SiCCAMJobOfArchivedRestorationInfoViewModel
	{
		/// <summary>
		/// The counter and the archived restoration are stored as given and later exposed unchanged
		/// through Counter and ArchivedRestoration.
		/// </summary>
		public SiCCAMJobOfArchivedRestorationInfoViewModel(SManagedCamJobInfo jobInfo, uint counter, SiCCAMArchivedRestorationInfoViewModel archivedRestoration)
		{
			_jobInfo = jobInfo;
			_counter = counter;
			_archivedRestoration = archivedRestoration;
			if (_jobInfo.m_bIsPrintingJob)
			{
				// A printing job takes its data from m_PrintingJobInfo and sets the blank color
				// and vat name to empty strings instead of copying them.
				if (_jobInfo.m_PrintingJobInfo != null && _jobInfo.m_PrintingJobInfo.IsInitializedViaBlankDB())
				{
					_previewGUID = _jobInfo.m_PrintingJobInfo.m_sPreviewGUID;
					_blankName = _jobInfo.m_PrintingJobInfo.m_sBlankName;
					_materialName = _jobInfo.m_PrintingJobInfo.m_sMaterialName;
					_blankColorName = string.Empty;
					_materialClassGroupMPColorRGB = _jobInfo.m_PrintingJobInfo.m_uiMaterialClassGroupMPColorRGB;
					_printingVatName = string.Empty;
				}
			}
			else
			{
				// A non-printing job takes its data, including the blank color name, from m_Blank.
				if (_jobInfo.m_Blank != null && _jobInfo.m_Blank.IsInitializedViaBlankDB())
				{
					_previewGUID = _jobInfo.m_Blank.m_sPreviewGUID;
					_blankName = _jobInfo.m_Blank.m_sBlankName;
					_materialName = _jobInfo.m_Blank.m_sMaterialName;
					_blankColorName = _jobInfo.m_Blank.m_sBlankColorName;
					_materialClassGroupMPColorRGB = _jobInfo.m_Blank.m_uiMaterialClassGroupMPColorRGB;
					_printingVatName = string.Empty;
				}
			}
		}

		public SManagedCamJobInfo JobInfo => _jobInfo;

		public string JobGUID => _jobInfo.m_sJobGUID;

		public string BlankGUID => _jobInfo.m_sBlankGUID;

		/// <summary>
		/// Returns an empty string rather than null when the job has no printing job info.
		/// </summary>
		public string PrintingJobInfoGUID
		{
			get
			{
				if (_jobInfo.m_PrintingJobInfo != null)
				{
					return _jobInfo.m_PrintingJobInfo.m_sPrintingJobGUID;
				}
				return string.Empty;
			}
		}

		public string PreviewGUID => _previewGUID;

		public string DisplayName => _jobInfo.m_sDisplayName;

		public string BlankName => _blankName;

		public DateTime ProcessedAt => _jobInfo.m_ProcessedAt;

		public SiEDeviceGroupType DeviceType => _jobInfo.m_eDeviceType;

		public bool IsPrintingJob => _jobInfo.m_bIsPrintingJob;

		public string MaterialName => _materialName;

		public string BlankColorName => _blankColorName;

		public uint MaterialClassGroupMPColorRGB => _materialClassGroupMPColorRGB;

		public SiEProductionState ProductionState => _jobInfo.m_eProductionState;

		public string PrintingVatName => _printingVatName;

		public uint Counter => _counter;


		public SiCCAMArchivedRestorationInfoViewModel ArchivedRestoration => _archivedRestoration;

		/// <summary>
		/// Counts literal matches of word in the lowercased display name, material, processed date
		/// and device text. It then checks the vat name for printing jobs, or the blank color and
		/// lot number otherwise. Null fields add nothing.
		/// </summary>
		public uint GetSearchResultCount(string word)
		{
			// Escaping turns the word into a literal pattern. For example, "a.b" becomes "a\.b"
			// and matches only the text "a.b", not "axb".
			word = Regex.Escape(word);
			uint searchCount = 0;
			if (DisplayName != null)
			{
				searchCount += (uint)Regex.Matches(DisplayName.ToLower(), word).Count;
			}
			if (MaterialName != null)
			{
				searchCount += (uint)Regex.Matches(MaterialName.ToLower(), word).Count;
			}
			// The date is searched as the converter formats it, so the word must match that
			// display text.
			if (_dateConverter.Convert(ProcessedAt, typeof(string), null, null) is string productionDate)
			{
				searchCount += (uint)Regex.Matches(productionDate.ToLower(), word).Count;
			}
			// The device type is searched as the converter's display text, and only when that
			// result is a string.
			if (_deviceConverter.Convert(DeviceType, typeof(string), null, null) is string deviceType)
			{
				searchCount += (uint)Regex.Matches(deviceType.ToLower(), word).Count;
			}
			if (_jobInfo.m_bIsPrintingJob)
			{
				// for the moment: no more information for printing jobs
				if (PrintingVatName != null)
				{
					searchCount += (uint)Regex.Matches(PrintingVatName.ToLower(), word).Count;
				}
			}
			else
			{
				if (BlankColorName != null)
				{
					searchCount += (uint)Regex.Matches(BlankColorName.ToLower(), word).Count;
				}
				// The lot number is read straight from m_Blank through null-conditional access, so
				// it is searched even when the constructor copied no blank data, provided the lot
				// number is non-empty.
				if (!string.IsNullOrEmpty(_jobInfo?.m_Blank?.m_sLOTNumber))
				{
					searchCount += (uint)Regex.Matches(_jobInfo.m_Blank.m_sLOTNumber.ToLower(), word).Count;
				}
			}
			return searchCount;
		}

		/// <summary>
		/// These converters are static, so all instances share them.
		/// </summary>
		private static Converter.SiCDeviceToResourceConverterExtension _deviceConverter = new();
		private static SiCommonGUI.Converters.SiCDateTimeToStringConverter _dateConverter = new();

		// MEMBERS
		private SManagedCamJobInfo _jobInfo;
		private uint _counter;
		/// <summary>
		/// A reference to the archived restoration this job belongs to, supplied by the caller.
		/// </summary>
		private SiCCAMArchivedRestorationInfoViewModel _archivedRestoration;
		private string _previewGUID;
		private string _blankName;
		private string _materialName;
		private string _blankColorName;
		/// <summary>
		/// The color value stays 0 when the constructor finds no initialized source.
		/// </summary>
		private uint _materialClassGroupMPColorRGB;
		private string _printingVatName;
	}
}
