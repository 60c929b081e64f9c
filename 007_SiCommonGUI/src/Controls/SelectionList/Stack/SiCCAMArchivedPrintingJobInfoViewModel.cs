/*
 * Holds a GUID comparer for archived printing job view models and a view model that adds an
 * archive flag and a word search to the job view model. ContainsText needs every search word to
 * occur at least once in the job's display fields or its placed items. The total match count is
 * stored in SearchResultCount, and that count is set to zero as soon as one word is found nowhere.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

using SiManagedCAMServerWrapper;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
	public class SiCArchivedJobViewModelGUIDComparer : IEqualityComparer<SiCCAMArchivedPrintingJobInfoViewModel>
	{
		bool IEqualityComparer<SiCCAMArchivedPrintingJobInfoViewModel>.Equals(SiCCAMArchivedPrintingJobInfoViewModel x, SiCCAMArchivedPrintingJobInfoViewModel y)
		{
			return x.JobGUID == y.JobGUID;
		}

		int IEqualityComparer<SiCCAMArchivedPrintingJobInfoViewModel>.GetHashCode(SiCCAMArchivedPrintingJobInfoViewModel obj)
		{
			// A null object hashes to 0, and otherwise the hash follows the JobGUID key that
			// Equals uses.
			if (obj == null)
				return 0;
			return obj.JobGUID.GetHashCode();
		}
	}

	public class SiCCAMArchivedPrintingJobInfoViewModel : SiCCAMJobInfoViewModel
	{
		public SiCCAMArchivedPrintingJobInfoViewModel(SManagedCamJobInfo jobInfo)
			: base(jobInfo)
		{
		}

		public bool IsNoLongerArchived
		{
			get
			{
				return _isNoLongerArchived;
			}

			set
			{
				// The field is assigned only when the value differs, and no other action follows
				// the change.
				if (value != _isNoLongerArchived)
				{
					_isNoLongerArchived = value;
				}
			}
		}


		public override bool ContainsText(string[] words)
		{
			string displayName = DisplayName.ToLower();
			// The date and the printer settings are searched as their converters format them for
			// display, after lowercasing, so a word must match that text.
			string productionDate = (_dateConverter.Convert(GeneratedAt, typeof(string), null, null) as string).ToLower();
			string printerPixelSize = (_printerSettingsConverter.Convert(PrinterPixelSize, typeof(string), null, null) as string).ToLower();
			string printingMode = (_printerSettingsConverter.Convert(PrintingMode, typeof(string), null, null) as string).ToLower();
			string materialName = MaterialName.ToLower();
			string blank = PrintingVatName.ToLower();
			uint resultAll = 0;
			foreach(string word in words)
			{
				uint resultOne = 0;
				// Regex.Escape makes each word match as literal text, so characters such as "." or
				// "+" are not read as patterns. Each field adds its count of non-overlapping
				// occurrences.
				resultOne += (uint)Regex.Matches(displayName, Regex.Escape(word)).Count;
				resultOne += (uint)Regex.Matches(productionDate, Regex.Escape(word)).Count;
				resultOne += (uint)Regex.Matches(printerPixelSize, Regex.Escape(word)).Count;
				resultOne += (uint)Regex.Matches(printingMode, Regex.Escape(word)).Count;
				resultOne += (uint)Regex.Matches(materialName, Regex.Escape(word)).Count;
				resultOne += (uint)Regex.Matches(blank, Regex.Escape(word)).Count;
				uint resultPlaced = WordCountInPlacedItems(word);
				resultOne += resultPlaced;
				// For the words {"abc", "xyz"}: if "abc" occurs twice and "xyz" occurs nowhere,
				// the result is false and SearchResultCount is 0. If "xyz" occurs once, the result
				// is true and the count is 3.
				if (resultOne == 0)
				{
					SearchResultCount = 0;
					return false;
				}
				resultAll += resultOne;
			}
			SearchResultCount = resultAll;
			return true;
		}

		// MEMBERS
		private bool _isNoLongerArchived;
	}
}
