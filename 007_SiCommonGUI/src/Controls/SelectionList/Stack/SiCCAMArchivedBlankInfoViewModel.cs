/*
 * Wraps one archived blank record for a selection list, together with view models for the jobs
 * produced from it, and works out per-blank summary values once, in the constructor. The
 * constructor turns each job info into a job view model, then takes the device type from the first
 * job, sums the placed items of all jobs and decides whether the blank has been ground.
 * ContainsText runs a multi-word search over the blank's own display fields and its jobs and
 * stores the hit total in SearchResultCount, which in turn sets IsSearchResult; both raise change
 * notifications. Instances compare and hash by blank GUID, and the material class filter interface
 * is answered from the blank record.
 */
using SiCAMManagedStructures;
using SiCommonGUI.Controls.SelectionList.Stack.Converter;
using SiCommonGUI.Converters;
using SiCommonGUI.Helpers;
using SiManagedCAMServerWrapper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    public class SiCCAMArchivedBlankInfoViewModel : INotifyPropertyChanged, IEquatable<SiCCAMArchivedBlankInfoViewModel>, SiIMaterialClassFilterData
    {
        #region Member Variables
        private SManagedCamBlankInfo _blank;
        private List<SiCCAMJobOfArchivedBlankInfoViewModel> _jobs;
        /// <summary>
        /// Stays at -1 cast to the enum when the blank has no jobs, since only a non-empty job list
        /// overwrites it.
        /// </summary>
        private SiEDeviceGroupType _deviceType;
        private int _restorationCount;
        private bool _hasBeenGround;
        /// <summary>
        /// Static, so one converter instance is shared by all blank view models; ContainsText uses
        /// both to turn the device type and generation date into the strings that are searched.
        /// </summary>
        private static SiCDeviceToResourceConverterExtension _deviceConverter = new SiCDeviceToResourceConverterExtension();
        private static SiCDateTimeToStringConverter _dateConverter = new SiCDateTimeToStringConverter();

        private bool _isNoLongerArchived;
        private uint _searchResultCount;
        private bool _isSearchResult;
        private bool _isSelected;

        #endregion

        #region Constructors/Destructors
        /// <summary>
        /// The job list is read without a null check, so callers pass a list, possibly empty; with
        /// an empty list DeviceType stays -1, RestorationCount 0 and HasBeenGround false.
        /// </summary>
        public SiCCAMArchivedBlankInfoViewModel(SManagedCamBlankInfo blank, List<SManagedCamJobInfo> jobInfosforBlank)
        {
            _blank = blank;
            _jobs = new List<SiCCAMJobOfArchivedBlankInfoViewModel>();
            _deviceType = (SiEDeviceGroupType)(-1);
            _restorationCount = 0;

            if (jobInfosforBlank.Count > 0)
            {
                foreach (var jobInfo in jobInfosforBlank)
                {
                    _jobs.Add(new SiCCAMJobOfArchivedBlankInfoViewModel(jobInfo));
                }

                // Only the first job's device type is taken, whatever the other jobs hold.
                _deviceType = jobInfosforBlank[0].m_eDeviceType;
                foreach (var job in _jobs)
                {
                    // RestorationCount is the total of placed items over all jobs: jobs with 2 and
                    // 3 placed items give 5.
                    _restorationCount += job.PlacedItems.Count;
                }
                bool hasbeenground = false;
                // Grinding state is checked only for blanks in SURVOL mode; for any other mode
                // HasBeenGround stays false. One job in SURVOLFINISHED or FINISHED is enough, so
                // the scan stops at the first such job.
                if (_blank.m_eProcessingMode == SiEProcessingMode.SURVOL)
                {
                    foreach (var job in _jobs)
                    {
                        if (job.ProductionState == SiEProductionState.SURVOLFINISHED || job.ProductionState == SiEProductionState.FINISHED)
                        {
                            hasbeenground = true;
                            break;
                        }
                    }
                }
                _hasBeenGround = hasbeenground;
            }
        }

        #endregion

        #region Properties

        public List<SiCCAMJobOfArchivedBlankInfoViewModel> Jobs
        {
            get { return _jobs; }
        }

        public SManagedCamBlankInfo BlankInfo
        {
            get { return _blank; }
        }

        public string BlankGUID
        {
            get { return _blank.m_sBlankGUID; }
        }

        public string PreviewGUID
        {
            get { return _blank.m_sPreviewGUID; }
        }

        public string DisplayName
        {
            get { return _blank.m_sDisplayName; }
        }

        public DateTime GeneratedAt
        {
            get { return _blank.m_GeneratedAt; }
        }

        public SiEDeviceGroupType DeviceType
        {
            get { return _deviceType; }
        }

        public string MaterialName
        {
            get { return _blank.m_sMaterialName; }
        }

        public uint MaterialID
        {
            get { return _blank.m_uiMaterialID; }
        }
        public bool IsValid
        {
            get { return _blank.m_bIsValid; }
        }
        public string BlankColorName
        {
            get
            {
                return _blank.m_sBlankColorName;
            }
        }
        public string BlankName
        {
            get
            {
                return _blank.m_sBlankName;
            }
        }

        public bool IsRonde
        {
            get
            {
                return _blank.m_bIsRonde;
            }
        }

        public uint MaterialClassGroupMPColorRGB
        {
            get { return _blank.m_uiMaterialClassGroupMPColorRGB; }
        }

        public int RestorationCount
        {
            get { return _restorationCount; }
        }

        public bool HasBeenGround
        {
            get
            {
                return _hasBeenGround;
            }
        }

        /// <summary>
        /// Unlike the other settable properties, this setter only stores the value and raises no
        /// PropertyChanged event.
        /// </summary>
        public bool IsNoLongerArchived
        {
            get
            {
                return _isNoLongerArchived;
            }
            set
            {
                if (value != _isNoLongerArchived)
                {
                    _isNoLongerArchived = value;
                }
            }
        }

        /// <summary>
        /// Setting a new count raises SearchResultCount and then updates IsSearchResult, which
        /// raises its own event only when it flips: 0 to 3 raises both, 3 to 5 raises only
        /// SearchResultCount, and setting the same value raises nothing.
        /// </summary>
        public uint SearchResultCount
        {
            get
            {
                return _searchResultCount;
            }
            set
            {
                if (value != _searchResultCount)
                {
                    _searchResultCount = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("SearchResultCount"));
                    IsSearchResult = (_searchResultCount != 0);
                }
            }
        }

        public bool IsSearchResult
        {
            get
            {
                return _isSearchResult;
            }
            set
            {
                if (value != _isSearchResult)
                {
                    _isSearchResult = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsSearchResult"));
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsSelected"));
                }
            }
        }
        #endregion

        #region Public functions

        /// <summary>
        /// Sums each job's own hit count for one word; with no jobs the result is 0.
        /// </summary>
        private uint GetSearchResultCountInJobs(string word)
        {
            uint tmpresultcount = 0;

            foreach (var job in _jobs)
            {
                tmpresultcount += job.GetSearchResultCount(word);
            }


            return tmpresultcount;
        }

        /// <summary>
        /// Every word must hit at least once somewhere in the blank fields or its jobs. The first
        /// word with no hits sets SearchResultCount to 0 and returns false without checking the
        /// remaining words. Otherwise the hits of all words are summed: for "ab" with 2 hits and
        /// "x" with 1 hit, SearchResultCount becomes 3 and the result is true. An empty words array
        /// skips the loop, sets SearchResultCount to 0 and still returns true.
        /// </summary>
        public bool ContainsText(string[] words)
        {
            string lowerName = DisplayName.ToLower();
            // The date and device type are searched in their converted display form rather than as
            // raw values.
            string lowerDate = (_dateConverter.Convert(GeneratedAt, typeof(string), null, null) as string).ToLower();
            string lowerDeviceType = (_deviceConverter.Convert(DeviceType, typeof(string), null, null) as string).ToLower();
            string lowerMaterial = MaterialName.ToLower();
            string lowerColor = BlankColorName.ToLower();
            string lowerLotNumber = _blank.m_sLOTNumber.ToLower();

            uint AllResultsCount = 0;

            foreach (string word in words)
            {
                uint resultCount = 0;
                // Each word is matched literally, so characters such as '.' or '*' match only
                // themselves. The fields are lowercased but the words are not, so a word
                // containing capitals never matches these fields. An empty word matches at every
                // position, giving 4 hits in "abc".
                resultCount += (uint)Regex.Matches(lowerName, Regex.Escape(word)).Count;
                resultCount += (uint)Regex.Matches(lowerDate, Regex.Escape(word)).Count;
                resultCount += (uint)Regex.Matches(lowerDeviceType, Regex.Escape(word)).Count;
                resultCount += (uint)Regex.Matches(lowerMaterial, Regex.Escape(word)).Count;
                resultCount += (uint)Regex.Matches(lowerColor, Regex.Escape(word)).Count;
                resultCount += (uint)Regex.Matches(lowerLotNumber, Regex.Escape(word)).Count;

                // Hits inside the jobs count for the same word, so a word found only in a job's
                // data still keeps the blank in the results.
                resultCount += GetSearchResultCountInJobs(word);


                if (resultCount == 0)
                {
                    SearchResultCount = 0;
                    return false;
                }
                else
                {
                    AllResultsCount += resultCount;
                }

            }
            // The count is written only after every word has matched, so a failed search never
            // leaves a partial total behind.
            SearchResultCount = AllResultsCount;
            return true;
        }

        #endregion

        #region Overrriden Functions
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event
        /// </summary>
        /// <param name="e">Arguments associated with this event</param>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, e);
            }
        }
        #endregion
        /// <summary>
        /// HashCode is the <see cref="BlankGUID"/>.GetHashCode()
        /// </summary>
        /// <returns>The hash code for this instance</returns>
        public override int GetHashCode()
        {
            return this._blank.m_sBlankGUID.GetHashCode();
        }

        /// <summary>
        /// Equal criterion: <see cref="BlankGUID"/>.
        /// </summary>
        /// <param name="other"></param>
        public bool Equals(SiCCAMArchivedBlankInfoViewModel other)
        {
            if (other == null) return false;
            // Two view models for the same blank GUID are equal even if their jobs or search state
            // differ; this matches GetHashCode, so the type behaves consistently as a set or
            // dictionary key.
            return this._blank.m_sBlankGUID.Equals(other._blank.m_sBlankGUID);
        }

        public override bool Equals(object obj)
        {
            // Any object that is not this type, including null, becomes null through the as cast
            // and so compares unequal.
            return Equals(obj as SiCCAMArchivedBlankInfoViewModel);
        }

        /// <summary>
        /// Blanks always report themselves to the material class filter as neither printing nor
        /// undefined material.
        /// </summary>
        public bool GetIsPrintingMaterial()
        {
            return false;
        }

        public bool GetIsUndefinedMaterial()
        {
            return false;
        }

        /// <summary>
        /// The filter reads the material id and colour through these methods, which just forward
        /// the blank record's values.
        /// </summary>
        public uint GetMaterialID()
        {
            return MaterialID;
        }

        public uint GetMaterialClassGroupMPColorRGB()
        {
            return MaterialClassGroupMPColorRGB;
        }
        #endregion
    }
}
