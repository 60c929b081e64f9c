/*
 * Wraps one archived restoration record for a selection list, along with view models for the jobs
 * made for it, and exposes the record's fields for display, search and filtering. The constructor
 * numbers the jobs from 1, hands each job this parent view model, and fixes the preview GUID when
 * there is exactly one job; with several jobs the preview is chosen later through JobPreviewGUID.
 * ContainsText searches several display strings of the restoration and its jobs and stores the hit
 * total in SearchResultCount, which updates IsSearchResult and raises change notifications.
 * Instances compare and hash by the restoration id, and the material class filter interface reads
 * straight from the record.
 */
using SiCAMManagedStructures;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.Stack.Converter;
using SiCommonGUI.Converters;
using SiCommonGUI.Helpers;
using FenraNo.Manager;
using SiManagedCAMServerWrapper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    public class SiCCAMArchivedRestorationInfoViewModel : INotifyPropertyChanged, IEquatable<SiCCAMArchivedRestorationInfoViewModel>,SiIMaterialClassFilterData
    {
        #region Member Variables
        private SManagedCamRestorationInfo _restorationInfo;
        private List<SiCCAMJobOfArchivedRestorationInfoViewModel> _jobs;
        private int _productionCount;
        private string _jobPreviewGUID;
        /// <summary>
        /// Static converters shared by all restoration view models; ContainsText uses them to
        /// render device type, height and date as searchable strings.
        /// </summary>
        private static SiCDeviceToResourceConverterExtension _deviceConverter = new SiCDeviceToResourceConverterExtension();
        private static SiCBlockSizeToStringConverter _blockSizeConverter = new SiCBlockSizeToStringConverter();
        private static SiCDateTimeToStringConverter _dateConverter = new SiCDateTimeToStringConverter();

        private bool _isNoLongerArchived;
        private uint _searchResultCount;
        private bool _isSearchResult;
        private bool _isSelected;

        #endregion

        #region Constructors/Destructors
        /// <summary>
        /// A null or empty job list is accepted and leaves Jobs empty, ProductionCount 0 and
        /// JobPreviewGUID null.
        /// </summary>
        public SiCCAMArchivedRestorationInfoViewModel(SManagedCamRestorationInfo restoration, List<SManagedCamJobInfo> jobsforRestoration)
        {
            _restorationInfo = restoration;
            _jobs = new List<SiCCAMJobOfArchivedRestorationInfoViewModel>();
            if (jobsforRestoration != null && jobsforRestoration.Count > 0)
            {
                uint id = 0;
                foreach (var job in jobsforRestoration)
                {
                    // The prefix increment numbers the jobs 1, 2, 3 in list order. Each job
                    // receives this parent while the constructor is still running, so
                    // _jobPreviewGUID and _productionCount are not yet assigned when the job is
                    // built.
                    _jobs.Add(new SiCCAMJobOfArchivedRestorationInfoViewModel(job,++id,this));
                }

            }
            // With exactly one job its preview is fixed here, and because the setter ignores
            // changes when there are fewer than two jobs, it cannot be replaced later.
            if (_jobs.Count == 1)
            {
                _jobPreviewGUID = _jobs[0]?.PreviewGUID;
            }

            // ProductionCount is the number of jobs, one per job info passed in.
            _productionCount = _jobs.Count;
        }

        #endregion

        #region Properties

        public List<SiCCAMJobOfArchivedRestorationInfoViewModel> Jobs
        {
            get { return _jobs; }
        }

        public SManagedCamRestorationInfo RestorationInfo
        {
            get { return _restorationInfo; }
        }

        public string Dentist
        {
            get { return _restorationInfo.m_sDentistFullName; }
        }

        public string Patient
        {
            get { return _restorationInfo.m_sPatientFullName; }
        }

        public EStackRestorationType StackRestorationType
        {
            // The record stores the type as an int; a value with no matching enum member still
            // casts, and its ToString then yields the number, so 7 gives "7".
            get { return (EStackRestorationType)_restorationInfo.m_iStackRestorationTypeEnum; }
        }

        public SiEDeviceGroupType DeviceType
        {
            get { return _restorationInfo.m_eDeviceType; }
        }

        public string GUID
        {
            get { return _restorationInfo.m_sId; }
        }

        public string MaterialName
        {
            get { return _restorationInfo.m_sMaterialName; }
        }

        public uint MaterialID
        {
            get { return _restorationInfo.m_uiMaterialID; }
        }

        public bool IsPrintingMaterial
        {
            get { return _restorationInfo.m_bIsPrintingMaterial; }
        }

        public bool IsUndefined
        {
            get { return _restorationInfo.m_bIsUndefined; }
        }

        public bool IsValid
        {
            get
            {
                return _restorationInfo.m_bIsValid;
            }
        }

        public uint MaterialClassGroupMPColorRGB
        {
            get { return _restorationInfo.m_uiMaterialClassGroupMPColorRGB; }
        }

        public DateTime GeneratedAt
        {
            get
            {
                return _restorationInfo.m_GeneratedAt;
            }
        }
        
        public float HeightOptimized
        {
            get
            {
                return _restorationInfo.m_fSizeZHeightOptimized;
            }
        }

        public int ProductionCount
        {
            get
            {
                return _productionCount;
            }
        }

        public string JobPreviewGUID
        {
            get
            {
                return _jobPreviewGUID;
            }
            set
            {
                // Only takes effect with two or more jobs; with zero or one job the stored value
                // never changes and no event is raised. Setting the value already held also raises
                // nothing.
                if (value != _jobPreviewGUID && _jobs.Count > 1)
                {
                    _jobPreviewGUID = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("JobPreviewGUID"));
                }
            }
        }
        /// <summary>
        /// Like the blank view model's counterpart, this setter only stores the value and raises no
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
        /// A new count raises SearchResultCount and then updates IsSearchResult, which raises its
        /// own event only when it flips between zero and non-zero.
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
        /// Every word must hit at least once across the restoration fields or its jobs; the first
        /// word with no hits sets SearchResultCount to 0 and returns false at once. Otherwise all
        /// hits are summed, so words with 2 and 1 hits give 3 and true. An empty words array skips
        /// the loop, sets SearchResultCount to 0 and still returns true.
        /// </summary>
        public bool ContainsText(string[] words)
        {
            string lowerDentist = Dentist.ToLower();
            string lowerPatient = Patient.ToLower();
            // The restoration type is searched in translated form: the enum name gets an "IDS_"
            // prefix and goes to the language manager, so the search sees the displayed text
            // rather than the enum name.
            string lowerRestorationType = SiCLanguageManager.TranslateString("IDS_" + StackRestorationType.ToString(), null).ToLower();
            string lowerDeviceType = (_deviceConverter.Convert(DeviceType, typeof(string), null, null) as string).ToLower();
            string lowerMaterial = MaterialName.ToLower();
            string lowerDate = (_dateConverter.Convert(GeneratedAt, typeof(string), null, null) as string).ToLower();
            // The height string is the converter output with "mm" as parameter and, unlike the
            // other fields, is not lowercased.
            string lowerHeight = (_blockSizeConverter.Convert(HeightOptimized, typeof(string), "mm", null) as string);// 3 characters are never relevant in search
            
            uint AllResultsCount = 0;

            foreach (string word in words)
            {
                uint resultCount = 0;
                // Each word is matched literally and case-sensitively against lowercased text.
                // An empty word matches at every position, giving 4 hits in "abc".
                string pattern = Regex.Escape(word);
                resultCount += (uint)Regex.Matches(lowerDentist, pattern).Count;
                resultCount += (uint)Regex.Matches(lowerPatient, pattern).Count;
                resultCount += (uint)Regex.Matches(lowerRestorationType, pattern).Count;
                resultCount += (uint)Regex.Matches(lowerDeviceType, pattern).Count;
                resultCount += (uint)Regex.Matches(lowerMaterial, pattern).Count;
                resultCount += (uint)Regex.Matches(lowerDate, pattern).Count;
                resultCount += (uint)Regex.Matches(lowerHeight, pattern).Count;

                // Hits inside the jobs count for the same word, so a word found only in a job's
                // data still keeps the restoration in the results.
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
            // Written only after every word has matched, so a failed search never leaves a partial
            // total.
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
        /// HashCode is the <see cref="GUID"/>.GetHashCode()
        /// </summary>
        /// <returns>The hash code for this instance</returns>
        public override int GetHashCode()
        {
            return this._restorationInfo.m_sId.GetHashCode();
        }

        /// <summary>
        /// Equal criterion: <see cref="GUID"/>.
        /// </summary>
        /// <param name="other"></param>
        public bool Equals(SiCCAMArchivedRestorationInfoViewModel other)
        {
            if (other == null) return false;
            // Two view models with the same restoration id are equal regardless of jobs or search
            // state, which matches GetHashCode for use as a set or dictionary key.
            return this._restorationInfo.m_sId.Equals(other._restorationInfo.m_sId);
        }

        /// <summary>
        /// Unlike the blank view model, these answers come from the restoration record's own
        /// printing and undefined flags.
        /// </summary>
        public bool GetIsPrintingMaterial()
        {
            return IsPrintingMaterial;
        }

        public bool GetIsUndefinedMaterial()
        {
            return IsUndefined;
        }

        /// <summary>
        /// Material id and colour are forwarded unchanged from the record for the material class
        /// filter.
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
