/*
 * Wraps one CAM job record from the managed CAM server structures as a bindable list item and lets
 * a selection list filter items by free-text search. The constructor and UpdateJobInfo copy
 * display data from the printing info for printing jobs and from the blank for all others. They
 * also turn each placed item into a numbered placed-item view model. Some properties read and
 * write straight through the held job record, others live in cached fields, and each setter raises
 * PropertyChanged only on a real change. ContainsText counts matches per word, stores the total in
 * SearchResultCount, and that count drives IsSearchResult.
 */
#region Using Directives

using Microsoft.Extensions.Logging;

using PInvoke;

using SiCAMManagedStructures;

using VelleVan.Attribute;
using VelleVan.Consts;
using VelleVan.Extensions;

using SiCommonGUI.Controls.SelectionList.Stack.Converter;
using SiCommonGUI.Converters;
using SiCommonGUI.Helpers;

using FenraNo.Manager;

using SiGWCommonPublicClassLib.BlankUsage;

using SiManagedCAMServerWrapper;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Xps.Serialization;

#endregion


namespace SiCommonGUI.Controls.SelectionList.Stack
{
    #region SiCCAMJobInfoViewModel

    /// <summary>
    /// View model of a CAM job.
    /// </summary>
    public class SiCCAMJobInfoViewModel : INotifyPropertyChanged, IEquatable<SiCCAMJobInfoViewModel>, SiIMaterialClassFilterData
    {
        #region Private Member Variables

        // Values

        private SManagedCamJobInfo _jobInfo;

        /// <summary>
        /// Placed-item view models built from the job's placed items, numbered from 1 in list
        /// order; UpdateJobInfo replaces the list as a whole and this class never edits it in
        /// place.
        /// </summary>
        private List < SiCPlacedItemViewModel> _placedItems;

        /// <summary>
        /// The cached display fields below come from the printing info for printing jobs and from
        /// the blank otherwise; when that source is null or not initialized via the blank database
        /// they keep their defaults (null strings, zero, default DateTime).
        /// </summary>
        private string _previewGUID;
        private string _displayName;
        private string _blankName;
        private string _materialName;
        private UInt32 _materialID;
        private string _blankColorName;
        private bool _isRonde;
        private UInt32 _materialClassGroupMPColorRGB;

        /// <summary>
        /// Meaningful only for printing jobs; blank jobs get the zero enum value.
        /// </summary>
        private SiEPrinterPixelSize _printerPixelSize;
        private SiEPrintingMode _printingMode;

        /// <summary>
        /// Creation time taken from the printing info or the blank, not from the job record itself,
        /// unlike ProcessedAt.
        /// </summary>
        DateTime _generatedAt;

        #endregion


        #region Construction

        /// <summary>
        /// Builds the view model without raising any events, since no handler can be attached yet;
        /// the record is kept so the pass-through properties read it directly.
        /// </summary>
        public SiCCAMJobInfoViewModel(SManagedCamJobInfo jobInfo)
        {
            _jobInfo = jobInfo;
            _placedItems = new List<SiCPlacedItemViewModel>();
            // A null or empty placed item list leaves an empty list, so PlacedItems is not null
            // after construction.
            if (_jobInfo.m_PlacedItems != null && _jobInfo.m_PlacedItems.Count > 0)
            {
                UInt32 orderNumber = 0;
                foreach (var item in _jobInfo.m_PlacedItems)
                {
                    // Pre-increment gives the first item order number 1; three items get 1, 2 and
                    // 3.
                    _placedItems.Add(new SiCPlacedItemViewModel(item, ++orderNumber));
                }
            }

            // The printing flag selects the data source: printing info for printing jobs, the
            // blank for all others.
            if (_jobInfo.m_bIsPrintingJob)
            {
                if (_jobInfo.m_PrintingJobInfo != null && _jobInfo.m_PrintingJobInfo.IsInitializedViaBlankDB())
                {
                    _previewGUID = _jobInfo.m_PrintingJobInfo.m_sPreviewGUID;
                    _displayName = _jobInfo.m_PrintingJobInfo.m_sDisplayName;
                    _blankName = _jobInfo.m_PrintingJobInfo.m_sBlankName;
                    _materialName = _jobInfo.m_PrintingJobInfo.m_sMaterialName;
                    _materialID = _jobInfo.m_PrintingJobInfo.m_uiMaterialID;
                    // Printing jobs have no blank color or ronde shape here, so these get fixed
                    // neutral values.
                    _blankColorName = string.Empty;
                    _isRonde = false;
                    _materialClassGroupMPColorRGB = _jobInfo.m_PrintingJobInfo.m_uiMaterialClassGroupMPColorRGB;
                    // The integer values are cast straight to the view model's enums with no range
                    // check, so an unknown number is kept as an unnamed enum value.
                    _printerPixelSize = (SiEPrinterPixelSize)_jobInfo.m_PrintingJobInfo.m_iPrinterPixelSizeEnum;
                    _printingMode = (SiEPrintingMode)_jobInfo.m_PrintingJobInfo.m_iPrintingModeEnum;
                    _generatedAt = _jobInfo.m_PrintingJobInfo.m_GeneratedAt;
                }
            }
            else
            {
                if (_jobInfo.m_Blank != null && _jobInfo.m_Blank.IsInitializedViaBlankDB())
                {
                    _previewGUID = _jobInfo.m_Blank.m_sPreviewGUID;
                    _displayName = _jobInfo.m_Blank.m_sDisplayName;
                    _blankName = _jobInfo.m_Blank.m_sBlankName;
                    _materialName = _jobInfo.m_Blank.m_sMaterialName;
                    _materialID = _jobInfo.m_Blank.m_uiMaterialID;
                    _blankColorName = _jobInfo.m_Blank.m_sBlankColorName;
                    _isRonde = _jobInfo.m_Blank.m_bIsRonde;
                    _materialClassGroupMPColorRGB = _jobInfo.m_Blank.m_uiMaterialClassGroupMPColorRGB;
                    // Blank jobs carry no printer settings, so both get the zero enum value.
                    _printerPixelSize = 0;
                    _printingMode = 0;
                    _generatedAt = _jobInfo.m_Blank.m_GeneratedAt;
                }
            }
        }


        #endregion

        /// <summary>
        /// Refreshes this view model from a new job record. With fireOnPropertyChanged true each
        /// value goes through its setter, so bindings hear of every change; with false only the
        /// placed items are rebuilt and the record is swapped, so pass-through properties such as
        /// JobGUID then return the new values without notification while cached ones such as
        /// DisplayName keep their old values.
        /// </summary>
        public void UpdateJobInfo(SManagedCamJobInfo jobInfo, bool fireOnPropertyChanged)
        {
            if (fireOnPropertyChanged)
            {
                // Same source choice as the constructor; if the chosen source is missing or not
                // initialized via the blank database, the cached fields keep their current values
                // instead of being reset.
                if (jobInfo.m_bIsPrintingJob)
                {
                    if (jobInfo.m_PrintingJobInfo != null && jobInfo.m_PrintingJobInfo.IsInitializedViaBlankDB())
                    {
                        PreviewGUID = jobInfo.m_PrintingJobInfo.m_sPreviewGUID;
                        DisplayName = jobInfo.m_PrintingJobInfo.m_sDisplayName;
                        BlankName = jobInfo.m_PrintingJobInfo.m_sBlankName;
                        MaterialName = jobInfo.m_PrintingJobInfo.m_sMaterialName;
                        MaterialID = jobInfo.m_PrintingJobInfo.m_uiMaterialID;
                        BlankColorName = string.Empty;
                        IsRonde = false;
                        MaterialClassGroupMPColorRGB = jobInfo.m_PrintingJobInfo.m_uiMaterialClassGroupMPColorRGB;
                        PrinterPixelSize = (SiEPrinterPixelSize)jobInfo.m_PrintingJobInfo.m_iPrinterPixelSizeEnum;
                        PrintingMode = (SiEPrintingMode)jobInfo.m_PrintingJobInfo.m_iPrintingModeEnum;
                        GeneratedAt = jobInfo.m_PrintingJobInfo.m_GeneratedAt;
                    }
                }
                else
                {
                    if (jobInfo.m_Blank != null && jobInfo.m_Blank.IsInitializedViaBlankDB())
                    {
                        PreviewGUID = jobInfo.m_Blank.m_sPreviewGUID;
                        DisplayName = jobInfo.m_Blank.m_sDisplayName;
                        BlankName = jobInfo.m_Blank.m_sBlankName;
                        MaterialName = jobInfo.m_Blank.m_sMaterialName;
                        MaterialID = jobInfo.m_Blank.m_uiMaterialID;
                        BlankColorName = jobInfo.m_Blank.m_sBlankColorName;
                        IsRonde = jobInfo.m_Blank.m_bIsRonde;
                        MaterialClassGroupMPColorRGB = jobInfo.m_Blank.m_uiMaterialClassGroupMPColorRGB;
                        PrinterPixelSize = 0;
                        PrintingMode = 0;
                        GeneratedAt = jobInfo.m_Blank.m_GeneratedAt;
                    }
                }

                // These setters write into the previously held record, so they compare against the
                // old values; the record itself is replaced only at the end.
                JobGUID = jobInfo.m_sJobGUID;
                BlankGUID = jobInfo.m_sBlankGUID;
                PrintingJobInfoGUID = jobInfo.m_sPrintingJobInfoGUID;
                IsPrintingJob = jobInfo.m_bIsPrintingJob;
                DeviceType = jobInfo.m_eDeviceType;
                ProcessedAt = jobInfo.m_ProcessedAt;
                ProductionState = jobInfo.m_eProductionState;
                
                IsLocked = jobInfo.m_bIsLocked;
                IsValid = jobInfo.m_bIsValid;
            }

            // Rebuilt on every call, whatever fireOnPropertyChanged is, with numbering restarting
            // at 1.
            List<SiCPlacedItemViewModel> placedItems = new List<SiCPlacedItemViewModel>();
            if (jobInfo.m_PlacedItems != null && jobInfo.m_PlacedItems.Count > 0)
            {
                UInt32 orderNumber = 0;
                foreach (var item in jobInfo.m_PlacedItems)
                {
                    placedItems.Add(new SiCPlacedItemViewModel(item, ++orderNumber));
                }
            }
            // The new list is always a different reference, so the PlacedItems setter raises its
            // event on every call, even when fireOnPropertyChanged is false.
            PlacedItems = placedItems;
            // Must stay last: assigning first would make the setters above compare a different
            // record's new values with themselves, and no change events would fire.
            _jobInfo = jobInfo;
        }

        #region Properties

        /// <summary>
        /// Pass-through property on the held job record; the same GUID is the only key used by
        /// Equals and GetHashCode.
        /// </summary>
        public string JobGUID
        {
            get => _jobInfo.m_sJobGUID;
            private set
            {
                if (value != _jobInfo.m_sJobGUID)
                {
                    _jobInfo.m_sJobGUID = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("JobGUID"));
                }
            }
        }

        public string BlankGUID
        {
            get => _jobInfo.m_sBlankGUID;
            private set
            {
                if (value != _jobInfo.m_sBlankGUID)
                {
                    _jobInfo.m_sBlankGUID = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("BlankGUID"));
                }
            }
        }

        public string PrintingJobInfoGUID
        {
            get => _jobInfo.m_sPrintingJobInfoGUID;
            private set
            {
                if (value != _jobInfo.m_sPrintingJobInfoGUID)
                {
                    _jobInfo.m_sPrintingJobInfoGUID = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("PrintingJobInfoGUID"));
                }
            }
        }

        /// <summary>
        /// Cached property: the value lives in a field of the view model, not in the job record,
        /// and the private setter means only UpdateJobInfo changes it.
        /// </summary>
        public string PreviewGUID
        {
            get => _previewGUID;
            private set
            {
                if (value != _previewGUID)
                {
                    _previewGUID = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("PreviewGUID"));
                }
            }
        }

        public string DisplayName
        {
            get => _displayName;
            private set
            {
                if (value != _displayName)
                {
                    _displayName = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("DisplayName"));
                }
            }
        }

        public string BlankName
        {
            get => _blankName;
            private set
            {
                if (value != _blankName)
                {
                    _blankName = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("BlankName"));
                }
            }
        }

        public DateTime GeneratedAt
        {
            get => _generatedAt;
            private set
            {
                if (value != _generatedAt)
                {
                    _generatedAt = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("GeneratedAt"));
                }
            }
        }

        /// <summary>
        /// Pass-through to the job record, unlike GeneratedAt, which is cached from the printing
        /// info or the blank.
        /// </summary>
        public DateTime ProcessedAt
        {
            get => _jobInfo.m_ProcessedAt;
            private set
            {
                if (value != _jobInfo.m_ProcessedAt)
                {
                    _jobInfo.m_ProcessedAt = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("ProcessedAt"));
                }
            }
        }

        public SiEDeviceGroupType DeviceType
        {
            get => _jobInfo.m_eDeviceType;
            private set
            {
                if (value != _jobInfo.m_eDeviceType)
                {
                    _jobInfo.m_eDeviceType = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("DeviceType"));
                }
            }
        }

        /// <summary>
        /// Decides which fields ContainsText searches and what GetIsPrintingMaterial reports.
        /// </summary>
        public bool IsPrintingJob
        {
            get => _jobInfo.m_bIsPrintingJob;
            private set
            {
                if (value != _jobInfo.m_bIsPrintingJob)
                {
                    _jobInfo.m_bIsPrintingJob = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsPrintingJob"));
                }
            }
        }

        public string MaterialName
        {
            get => _materialName;
            private set
            {
                if (value != _materialName)
                {
                    _materialName = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("MaterialName"));
                }
            }
        }

        public UInt32 MaterialID
        {
            get => _materialID;
            private set
            {
                if (value != _materialID)
                {
                    _materialID = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("MaterialID"));
                }
            }
        }

        /// <summary>
        /// Pass-through to the record's valid flag; changed here only by UpdateJobInfo with
        /// fireOnPropertyChanged true.
        /// </summary>
        public bool IsValid
        {
            get => _jobInfo.m_bIsValid;
            private set
            {
                if (value != _jobInfo.m_bIsValid)
                {
                    _jobInfo.m_bIsValid = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsValid"));
                }
            }
        }

        public string BlankColorName
        {
            get => _blankColorName;
            private set
            {
                if (value != _blankColorName)
                {
                    _blankColorName = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("BlankColorName"));
                }
            }
        }

        /// <summary>
        /// False for printing jobs; for blank jobs copied from the blank.
        /// </summary>
        public bool IsRonde
        {
            get => _isRonde;
            private set
            {
                if (value != _isRonde)
                {
                    _isRonde = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsRonde"));
                }
            }
        }

        /// <summary>
        /// Returned unchanged by GetMaterialClassGroupMPColorRGB for material class filtering.
        /// </summary>
        public UInt32 MaterialClassGroupMPColorRGB
        {
            get => _materialClassGroupMPColorRGB;
            private set
            {
                if (value != _materialClassGroupMPColorRGB)
                {
                    _materialClassGroupMPColorRGB = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("MaterialClassGroupMPColorRGB"));
                }
            }
        }

        public SiEProductionState ProductionState
        {
            get => _jobInfo.m_eProductionState;
            private set
            {
                if (value != _jobInfo.m_eProductionState)
                {
                    _jobInfo.m_eProductionState = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("ProductionState"));
                }
            }
        }

        public SiEPrinterPixelSize PrinterPixelSize
        {
            get => _printerPixelSize;
            private set
            {
                if (value != _printerPixelSize)
                {
                    _printerPixelSize = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("PrinterPixelSize"));
                }
            }
        }

        public SiEPrintingMode PrintingMode
        {
            get => _printingMode;
            private set
            {
                if (value != _printingMode)
                {
                    _printingMode = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("PrintingMode"));
                }
            }
        }
        /// <summary>
        /// Always empty; the setter discards any value and raises no event.
        /// </summary>
        public string PrintingVatName
        {
            get => string.Empty;
            private set { }
        }

        /// <summary>
        /// Pass-through to the record's lock flag, changed only through UpdateJobInfo.
        /// </summary>
        public bool IsLocked
        {
            get => _jobInfo.m_bIsLocked;
            private set
            {
                if (value != _jobInfo.m_bIsLocked)
                {
                    _jobInfo.m_bIsLocked = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsLocked"));
                }
            }
        }

        /// <summary>
        /// The setter compares references, not contents, so a new list holding the same items still
        /// raises PlacedItems.
        /// </summary>
        public List<SiCPlacedItemViewModel> PlacedItems
        {
            get => _placedItems;
            private set
            {
                if (value != _placedItems)
                {
                    _placedItems = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("PlacedItems"));
                }
            }
        }

        /// <summary>
        /// Set by ContainsText to the total matches of the last search; zero after a failed search.
        /// </summary>
        private UInt32 _searchResultCount;
        public UInt32 SearchResultCount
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
                    // Keeps IsSearchResult in step: a count of 3 makes it true, 0 makes it false.
                    // Runs only when the count changes, after the SearchResultCount event.
                    IsSearchResult = _searchResultCount > 0;
                }
            }
        }

        private bool _isSearchResult;
        /// <summary>
        /// Has a public setter, so a caller setting it directly can leave it differing from
        /// SearchResultCount until the count next changes.
        /// </summary>
        public bool IsSearchResult
        { 
            get 
            { 
                return _isSearchResult; 
            }
            set
            {
                if(value != _isSearchResult)
                {
                    _isSearchResult = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsSearchResult"));
                }
            }
        }

        /// <summary>
        /// List view state; starts true and is not touched by UpdateJobInfo or the search.
        /// </summary>
        private bool _isEnabled = true;
        public bool IsEnabled 
        { 
            get => _isEnabled;
            set
            {
                if (value != _isEnabled)
                {
                    _isEnabled = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsEnabled"));
                }
            }

        }

        /// <summary>
        /// Selection state set by the list; starts false and is ignored by Equals.
        /// </summary>
        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsSelected"));
                }
            }
        }

        /// <summary>
        /// Starts true; no code in this class changes it, so visibility changes come from callers.
        /// </summary>
        private bool _isVisible = true;
        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                if (value != _isVisible)
                {
                    _isVisible = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsVisible"));
                }
            }

        }


        #endregion

        /// <summary>
        /// Counts the non-overlapping literal matches of word in every searchable text of every
        /// placed item. For example, "an" in the patient "Anna" (lowercased "anna") counts 1. The
        /// device type and stack type are matched in their displayed, translated form, not as enum
        /// names.
        /// </summary>
        protected UInt32 WordCountInPlacedItems(string word)
        {
            // The escaped copy is used for every text of every item; callers pass the raw word.
            word = Regex.Escape(word);
            UInt32 resultCount = 0;

            // Each item adds matches from up to six texts; a null text, from the item or from a
            // converter, is skipped and adds nothing.
            foreach (var item in this.PlacedItems)
            {
                // Dentist / Customer
                if (item.Dentist != null)
                { resultCount += ((UInt32)Regex.Matches(item.Dentist.ToLower(), word).Count); }

                // Patient
                if (item.Patient != null)
                { resultCount += ((UInt32)Regex.Matches(item.Patient.ToLower(), word).Count); }

                 // Material
                if (item.MaterialName != null)
                { resultCount += ((UInt32)Regex.Matches(item.MaterialName.ToLower(), word).Count);  }               

                // Device Type
                string resultDeviceType = _deviceConverter.Convert(item.DeviceType, typeof(string), null, null) as string;
                if (resultDeviceType != null)
                { resultCount += ((UInt32)Regex.Matches(resultDeviceType.ToLower(), word).Count); }


                // StackType
                string StackType = SiCLanguageManager.TranslateString("IDS_" + item.StackRestorationType.ToString());
                // The translation key is the enum name with an IDS_ prefix, so the searched text
                // is whatever the language manager returns for that key.
                if (StackType != null)
                { resultCount += (UInt32)Regex.Matches(StackType.ToLower(), word).Count; }
                                 
                // Block Size
                string resultBlockSize = _blockSizeConverter.Convert(item.HeightOptimized, typeof(string), "mm", null) as string;
                // The optimized height goes through the block size converter with mm as parameter,
                // so the formatted size is searched, not the raw number.
                if (resultBlockSize != null)
                { resultCount += ((UInt32)Regex.Matches(resultBlockSize.ToLower(), word).Count); }               
            }
            // Sum over all items and all their texts; an empty item list gives 0.
            return resultCount;
        }

        /// <summary>
        /// Check if search string exists
        /// </summary>
        /// <param name="words"></param>
        /// <returns></returns>
        public virtual bool ContainsText(string[] words)
        {
            // CAM Job Info
            string materialName = (this.MaterialName ?? string.Empty).ToLower();
            // Null names become empty strings so the matching below still has a text, which gives
            // no matches except for an empty word.
            string displayName = (this.DisplayName ?? string.Empty).ToLower();

            // Converted texts are built once, before the word loop, and reused for every word.
            string printJobDeviceType = _deviceConverter.Convert(this.DeviceType, typeof(string), null, null) as string;
            printJobDeviceType = printJobDeviceType.ToLower();

            string printJobProductionState = _productionStateConverter.Convert(this.ProductionState, typeof(string), null, null) as string;
            printJobProductionState = printJobProductionState.ToLower();

            // Generated At
            string generatedAt = _dateConverter.Convert(this.GeneratedAt, typeof(string), null, null) as string;
            // The date is searched in the converter's display format, so a word must match that
            // formatted text, not the raw DateTime.
            generatedAt = generatedAt.ToLower();          

            // Printer settings
            string printerPixelSizeString = null;
            string printerPrintingModeString = null;

            // Blank
            string blankColorName = null;
            string blankName = null;
            string LOT = null;

            // Printing jobs search their printer settings; blank jobs instead search blank color,
            // blank name and, when present, the blank's LOT number.
            if (this.IsPrintingJob)
            {
                printerPixelSizeString = _printerSettingsConverter.Convert(this.PrinterPixelSize, typeof(string), null, null) as string;
                printerPixelSizeString = printerPixelSizeString.ToLower();

                printerPrintingModeString = _printerSettingsConverter.Convert(this.PrintingMode, typeof(string), null, null) as string;
                printerPrintingModeString = printerPrintingModeString.ToLower();
            }
            else
            {
                blankColorName = (this.BlankColorName ?? string.Empty).ToLower();
                blankName = (this.BlankName ?? string.Empty).ToLower();
                // The null-conditional chain covers a missing blank; an empty LOT leaves LOT null
                // and it is skipped in the loop.
                if (!string.IsNullOrEmpty(_jobInfo?.m_Blank?.m_sLOTNumber))
                {
                    LOT = _jobInfo.m_Blank.m_sLOTNumber.ToLower();
                }
            }

            //Placed Items
            UInt32 totalResultCount = 0;

            // Each word is matched as literal text, so characters such as '.' or '(' match only
            // themselves. The texts are lowercased, so a word with uppercase letters finds no
            // letter matches.
            foreach(var word in words)
            {
                //Get result for words in current SManagedCamJobInfo
                UInt32 residualResultCount = 0;
                // An empty word escapes to an empty pattern, which matches at every position of
                // each text (length plus one), so it cannot make the search fail.
                string pattern = Regex.Escape(word);

                residualResultCount += ((UInt32)Regex.Matches(materialName, pattern).Count);
                residualResultCount += ((UInt32)Regex.Matches(displayName, pattern).Count);
                residualResultCount += ((UInt32)Regex.Matches(printJobDeviceType, pattern).Count);
                residualResultCount += ((UInt32)Regex.Matches(printJobProductionState, pattern).Count);
                residualResultCount += ((UInt32)Regex.Matches(generatedAt, pattern).Count);

                if (this.IsPrintingJob)
                {
                    residualResultCount += ((UInt32)Regex.Matches(printerPixelSizeString, pattern).Count);
                    residualResultCount += ((UInt32)Regex.Matches(printerPrintingModeString, pattern).Count);
                }
                else
                {
                    residualResultCount += ((UInt32)Regex.Matches(blankColorName, pattern).Count);
                    residualResultCount += ((UInt32)Regex.Matches(blankName, pattern).Count);
                    if (!string.IsNullOrEmpty(LOT))
                    {
                        residualResultCount += ((UInt32)Regex.Matches(LOT, pattern).Count);
                    }
                }

                //Get result for SiCPlacedItemViewModels
                UInt32 resultCountInPlacedItems = WordCountInPlacedItems(word);

                // Placed-item matches count toward the same word, so a word found only in a placed
                // item still keeps the job in the result.
                residualResultCount += resultCountInPlacedItems;

                // Words combine with AND: the first word with no match anywhere ends the search,
                // e.g. words zir and abc with 2 and 0 matches return false with count 0, not 2.
                if(residualResultCount==0)//current word not found, stop search!
                {
                    SearchResultCount = 0;
                    return false;
                }
                //current word found, collect residual result!
                else
                {
                    totalResultCount += residualResultCount;
                }
            }
            // Reached when every word matched; the count sums over words, e.g. 2 and 3 matches
            // give 5. An empty word array skips the loop and returns true while setting the count
            // to 0.
            SearchResultCount= totalResultCount;
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the check and the call cannot turn the call into a null invocation.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, e);
        }

        /// <summary>
        /// Hashes the job GUID only, in line with Equals, so two view models of the same job land
        /// in the same bucket and count as one key.
        /// </summary>
        public override int GetHashCode()
        {
            return _jobInfo.m_sJobGUID.GetHashCode();
        }

        /// <summary>
        /// Compares by job GUID only; names, selection and search state are ignored, and a null
        /// argument gives false.
        /// </summary>
        public bool Equals(SiCCAMJobInfoViewModel other)
        {
            if (other == null) return false;

            return _jobInfo.m_sJobGUID.Equals(other._jobInfo.m_sJobGUID);
        }

        /// <summary>
        /// Material class filter answer: a job counts as printing material exactly when it is a
        /// printing job.
        /// </summary>
        public bool GetIsPrintingMaterial()
        {
            return IsPrintingJob;
        }

        /// <summary>
        /// Never reports an undefined material, whatever the job data.
        /// </summary>
        public bool GetIsUndefinedMaterial()
        {
            return (false);
        }

        /// <summary>
        /// Returns the cached material ID, which stays 0 when the job's source was missing or not
        /// initialized via the blank database.
        /// </summary>
        public UInt32 GetMaterialID()
        {
            return (MaterialID);
        }

        public UInt32 GetMaterialClassGroupMPColorRGB()
        {
            return (MaterialClassGroupMPColorRGB);
        }

        /// <summary>
        /// Converters are static, so all instances share one of each, created before the class is
        /// first used.
        /// </summary>
        static SiCDeviceToResourceConverterExtension _deviceConverter = new SiCDeviceToResourceConverterExtension();
        static SiCBlockSizeToStringConverter _blockSizeConverter = new SiCBlockSizeToStringConverter();
        static SiCProductionStateToTextConverter _productionStateConverter = new SiCProductionStateToTextConverter();
        /// <summary>
        /// Protected so derived classes, which can override ContainsText, can reuse the same
        /// printer settings and date converters.
        /// </summary>
        protected static SiCPrinterSettingsToTextConverter _printerSettingsConverter = new SiCPrinterSettingsToTextConverter();
        protected static SiCDateTimeToStringConverter _dateConverter = new SiCDateTimeToStringConverter();
    }

    #endregion
}
