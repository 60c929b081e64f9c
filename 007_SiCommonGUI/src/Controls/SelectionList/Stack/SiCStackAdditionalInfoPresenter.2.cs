/*
 * Presents the additional information of a stack as bindable properties and sends the user's edits
 * back as a selection-list message. It holds text fields, a preview image, a date, and five
 * cascading selection lists: machine type, restoration type, company, material and processing
 * mode. UpdatePresenter fills everything from incoming item lists while _update is set, so the
 * class's own PropertyChanged handler, attached at the end of the constructor, sends nothing for
 * that fill. After that, a change to any Selected…Index property sends at once through TimerEnd,
 * while any other property change restarts a one-shot 350 ms timer whose elapsed event queues
 * TimerEnd on the application dispatcher. Each list is held twice, as display strings and as a
 * data list filled in the same order, and SetSelectionIndex keeps the data items' isSelected flags
 * in step with the chosen index.
 */
namespace SiCommonGUI.Controls.SelectionList.Stack
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Threading;
    using System.Timers;
    using System.Windows;
    using VelleVan;
    using VelleVan.Consts;
    using SiCommonGUI.Converters;
    using System.Windows.Media;
    using SiCommonGUI.ViewModel.Data;
    using SiCommonGUI.Helpers;
    using FenraNo.Manager;

    /// <summary>
    /// This class serves as Presenter for the <see cref="SiCStackInfoUserControl"/> and has the purpose to parse and send actions.
    /// </summary>
    public class SiCStackAdditionalInfoPresenter : INotifyPropertyChanged
    {
        #region Private Members

            /// <summary>
            /// True only while UpdatePresenter is filling the properties; as long as it is set, the
            /// PropertyChanged handler neither sends nor starts the timer.
            /// </summary>
            private bool _update;
            /// <summary>
            /// Preview image id from the last UpdatePresenter call; it is not exposed as a
            /// property, and TimerEnd copies it unchanged into the outgoing item.
            /// </summary>
            private string _guidPreviewImage;
            /// <summary>
            /// One-shot send timer, created on the first non-selection change and restarted by each
            /// later one; OnUnloaded stops and drops it, so the next change creates a new timer.
            /// </summary>
            private System.Timers.Timer _timerSendData;

        /// <summary>
        /// Turns Date into the text shown as VisibleDate; it must exist before the first
        /// VisibleDate read, so the constructor creates it before anything else.
        /// </summary>
        private SiCStringToDateStringConverter _dateConverter;

        #endregion

        #region Brushproperties

        private string _fileName;

        public string FileName
        {
            get
            {
                return this._fileName;
            }

            set
            {
                this._fileName = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("FileName"));
            }
        }

        private string _index;

        public string Index
        {
            get
            {
                return this._index;
            }

            set
            {
                this._index = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Index"));
            }
        }

        private string _dentist;

        public string Dentist
        {
            get
            {
                return this._dentist;
            }

            set
            {
                this._dentist = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Dentist"));
            }
        }

        private string _patient;

        public string Patient
        {
            get
            {
                return this._patient;
            }

            set
            {
                this._patient = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Patient"));
            }
        }

        private string _technician;

        public string Technician
        {
            get
            {
                return this._technician;
            }

            set
            {
                this._technician = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Technician"));
            }
        }

        private string _orderNumber;

        public string Ordernumber
        {
            get
            {
                return this._orderNumber;
            }

            set
            {
                this._orderNumber = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Ordernumber"));
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so a VisibleDate read before any date
        /// arrives converts an empty string.
        /// </summary>
        private string _date = string.Empty;

        public string Date
        {
            get
            {
                return this._date;
            }

            set
            {
                this._date = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Date"));
            }
        }

        /// <summary>
        /// Display texts for the machine combo box; _machineTypeData holds the item behind each
        /// text at the same position, which is how TimerEnd maps the chosen index back to an item.
        /// The restoration type, company, material and processing mode lists below are paired the
        /// same way.
        /// </summary>
        private List<string> _machineType = new List<string>();
        private List<SiSDeviceTypeItem> _machineTypeData = new List<SiSDeviceTypeItem>();

        public List<string> MachineType
        {
            get
            {
                return this._machineType;
            }

            set
            {
                this._machineType = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("MachineType"));
            }
        }

        /// <summary>
        /// -1 means nothing is chosen; UpdatePresenter sets this and the other four indices to -1
        /// before it rebuilds the lists.
        /// </summary>
        private int _selectedMachineTypeIndex;

        public int SelectedMachineTypeIndex
        {
            get
            {
                return this._selectedMachineTypeIndex;
            }

            set
            {
                // The index is stored and announced only when SetSelectionIndex reports a change;
                // a -1 coming from the view while an item is chosen is refused, so the combo box
                // cannot clear an existing choice.
                if (this.SetSelectionIndex(value, this._selectedMachineTypeIndex, ref this._machineTypeData))
                {
                    this._selectedMachineTypeIndex = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("SelectedMachineTypeIndex"));
                }
            }
        }

        private List<string> _restorationType = new List<string>();
        private List<SiSRestorationImportTypeItem> _restorationTypeData = new List<SiSRestorationImportTypeItem>();

        public List<string> RestorationType
        {
            get
            {
                return this._restorationType;
            }

            set
            {
                this._restorationType = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("RestorationType"));
            }
        }

        private int _selectedRestorationTypeIndex;

        public int SelectedRestorationTypeIndex
        {
            get
            {
                return this._selectedRestorationTypeIndex;
            }

            set
            {
                if (this.SetSelectionIndex(value, this._selectedRestorationTypeIndex, ref this._restorationTypeData))
                {
                    this._selectedRestorationTypeIndex = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("SelectedRestorationTypeIndex"));
                }
            }
        }

        private List<string> _company = new List<string>();
        private List<SiSBlockCompanyInfo> _companyData = new List<SiSBlockCompanyInfo>();

        public List<string> Company
        {
            get
            {
                return this._company;
            }

            set
            {
                this._company = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Company"));
            }
        }

        private int _selectedCompanyIndex;

        public int SelectedCompanyIndex
        {
            get
            {
                return this._selectedCompanyIndex;
            }

            set
            {
                if (this.SetSelectionIndex(value, this._selectedCompanyIndex, ref this._companyData))
                {
                    this._selectedCompanyIndex = value;

                    // A new company makes the current material and processing choices meaningless,
                    // so both display lists and both data lists are emptied in place.
                    this._material.Clear();
                    this._processingMode.Clear();

                    this._materialData.Clear();
                    this._processingModeData.Clear();

                    // The fields are written directly, so no change is raised for the material or
                    // processing indices; with the material index at -1,
                    // ProcessingModeSelectionActive now computes false.
                    this._selectedMaterialIndex = -1;
                    this._selectedProcessingModeIndex = -1;

                    this.OnPropertyChanged(new PropertyChangedEventArgs("SelectedCompanyIndex"));
                }
            }
        }

        /// <summary>
        /// Defaults to true; UpdatePresenter overwrites it only when it receives a non-null value,
        /// and the same holds for the next two flags.
        /// </summary>
        private bool _machineSelectionActive = true;
        public bool MachineSelectionActive
        {
            get
            {
                return _machineSelectionActive;
            }
            set
            {
                _machineSelectionActive = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MachineSelectionActive"));
            }
        }

        private bool _restorationSelectionActive = true;
        public bool RestorationSelectionActive
        {
            get
            {
                return _restorationSelectionActive;
            }
            set
            {
                _restorationSelectionActive = value;
                OnPropertyChanged(new PropertyChangedEventArgs("RestorationSelectionActive"));
            }
        }

        private bool _materialSelectionSequenceActive = true;
        public bool MaterialSelectionSequenceActive
        {
            get
            {
                return _materialSelectionSequenceActive;
            }
            set
            {
                // The three derived flags below have no fields of their own, and this setter is
                // the only place that announces them, so a binding re-reads them only when this
                // flag is set.
                _materialSelectionSequenceActive = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MaterialSelectionSequenceActive"));
                OnPropertyChanged(new PropertyChangedEventArgs("CompanySelectionActive"));
                OnPropertyChanged(new PropertyChangedEventArgs("MaterialSelectionActive"));
                OnPropertyChanged(new PropertyChangedEventArgs("ProcessingModeSelectionActive"));
            }
        }

        public bool CompanySelectionActive
        {
            get
            {
                // Opens the company choice once a restoration type is chosen: with the sequence
                // active and restoration index 0 this is true, and with index -1 it is false.
                return MaterialSelectionSequenceActive && _selectedRestorationTypeIndex >= 0;
            }
        }

        public bool MaterialSelectionActive
        {
            get
            {
                // Depends on the company index, so after a company is chosen (index 2, for
                // example) the material box is enabled while the sequence flag is true.
                return MaterialSelectionSequenceActive && _selectedCompanyIndex >= 0;
            }
        }

        public bool ProcessingModeSelectionActive
        {
            get
            {
                // Depends on the material index, which the company setter resets to -1, so
                // choosing a new company makes this false until a material is chosen again.
                return MaterialSelectionSequenceActive && _selectedMaterialIndex >= 0;
            }
        }

        private ImageSource _previewImageSource;

        public ImageSource PreviewImageSource
        {
            get
            {
                return _previewImageSource;
            }
            set
            {
                // Set by UpdatePresenter from the preview image id; outside an update, a change
                // here also restarts the send timer.
                _previewImageSource = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PreviewImageSource"));
            }
        }

        private List<string> _material = new List<string>();
        private List<SiSMaterial> _materialData = new List<SiSMaterial>();

        public List<string> Material
        {
            get
            {
                return this._material;
            }

            set
            {
                this._material = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Material"));
            }
        }

        /// <summary>
        /// Starts at -1 here, while the first three indices start at 0; UpdatePresenter resets all
        /// of them to -1 before using any.
        /// </summary>
        private int _selectedMaterialIndex = -1;
        public int SelectedMaterialIndex
        {
            get
            {
                return this._selectedMaterialIndex;
            }

            set
            {
                if (this.SetSelectionIndex(value, this._selectedMaterialIndex, ref _materialData))
                {
                    this._selectedMaterialIndex = value;

                    // Choosing another material empties the processing lists and resets their
                    // index, for the same reason the company setter empties the material lists.
                    this._processingMode.Clear();
                    this._processingModeData.Clear();

                    this._selectedProcessingModeIndex = -1;

                    this.OnPropertyChanged(new PropertyChangedEventArgs("SelectedMaterialIndex"));
                }
            }
        }

        private List<string> _processingMode = new List<string>();
        private List<SiSMaterialProcessing> _processingModeData = new List<SiSMaterialProcessing>();

        public List<string> ProcessingMode
        {
            get
            {
                return this._processingMode;
            }

            set
            {
                this._processingMode = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("ProcessingMode"));
            }
        }

        private int _selectedProcessingModeIndex = -1;
        public int SelectedProcessingModeIndex
        {
            get
            {
                return this._selectedProcessingModeIndex;
            }

            set
            {
                if (this.SetSelectionIndex(value, this._selectedProcessingModeIndex, ref this._processingModeData))
                {
                    this._selectedProcessingModeIndex = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("SelectedProcessingModeIndex"));
                }
            }
        }

        /// <summary>
        /// Sets the selction.
        /// </summary>
        /// <typeparam name="T">List of items</typeparam>
        /// <param name="selectedIndex">index selected</param>
        /// <param name="currentIndex">index of current selected selection</param>
        /// <param name="dataList">List of items</param>
        /// <returns>bool</returns>
        private bool SetSelectionIndex<T>(int selectedIndex, int currentIndex, ref List<T> dataList) where T : SiSListItemInfoBase
        {
            // A request to clear (-1) while something is chosen is refused before any flag is
            // touched, so the caller stores nothing and raises nothing.
            if (selectedIndex == -1 && currentIndex != -1)
            {
                return false;
            }

            // For a real index, the old item's flag is cleared before the new one is set; going
            // from current 2 to selected 0 leaves dataList[2] false and dataList[0] true.
            if (selectedIndex > -1)
            {
                // Skipped when nothing was chosen; because UpdatePresenter resets every index to
                // -1 first, an old position is never looked up in a freshly built data list.
                if (currentIndex > -1)
                {
                    dataList[currentIndex].isSelected = false;
                }

                // The index comes from the display list, which is filled in step with dataList, so
                // any position valid there is valid here.
                dataList[selectedIndex].isSelected = true;
            }

            // Reports a change only when the index differs. Choosing the same item again rewrites
            // its flag to true but returns false, and -1 with -1 also returns false, so the setter
            // raises nothing.
            return !(currentIndex == selectedIndex);
        }

        public SiCStackAdditionalInfoPresenter(string fileName,
                                               string index,
                                               string dentist,
                                               string date,
                                               string technician,
                                               string orderNumber,
                                               string patient,
                                               string guidPreviewImage,
                                               List<SiSDeviceTypeItem> machineType,
                                               bool? machineSelectionActive,
                                               List<SiSRestorationImportTypeItem> restorationType,
                                               bool? restorationSelectionActive,
                                               List<SiSBlockCompanyInfo> manufacturer,
                                               List<SiSMaterial> material,
                                               List<SiSMaterialProcessing> processing,
                                               bool? materialSelectionSequenceActive)
        {
            // Created before UpdatePresenter, which clears the cached VisibleDate and announces
            // it, so any read that follows can convert.
            this._dateConverter = new SiCStringToDateStringConverter();

            // Passes true for bValidDate, so a non-null date given to the constructor is always
            // taken.
            this.UpdatePresenter(fileName,
                                 index,
                                 dentist,
                                 date,
                                 technician,
                                 orderNumber,
                                 patient,
                                 guidPreviewImage,
                                 machineType,
                                 machineSelectionActive,
                                 restorationType,
                                 restorationSelectionActive,
                                 manufacturer,
                                 material,
                                 processing,
                                 materialSelectionSequenceActive,
                                 true);

            // Subscribed only after the first fill, so building the presenter never triggers a
            // send; from here on, every change raised by the properties reaches the handler.
            this.PropertyChanged += this.SiCStackInfoPresenter_PropertyChanged;
        }

        private string _visibleDate;
        public string VisibleDate
        {
            get
            {
                // The text is converted from Date on the first read and then kept. Later changes
                // to Date reach it only when UpdatePresenter supplies a date or VisibleDate itself is set.
                if (_visibleDate == null)
                {
                    // Conversion uses the thread's current culture, the same culture ValidateDate
                    // later uses to parse the text back.
                    this._visibleDate = _dateConverter.Convert(this.Date, typeof(string), null, Thread.CurrentThread.CurrentCulture).ToString();
                    return _visibleDate;
                }
                else
                {
                    return _visibleDate;
                }
            }

            set
            {
                // Holds the text as the user typed it; it is parsed only when TimerEnd runs, and
                // this change restarts the 350 ms timer through the handler.
                this._visibleDate = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("VisibleDate"));
            }
        }

        private string _dateError;
        public string DateError
        {
            get
            {
                return this._dateError;
            }
            set
            {
                // Written by ValidateDate; its change goes through the handler like any other
                // property and restarts the send timer.
                this._dateError = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("DateError"));
            }
        }
        private SiCStackAdditionalInfoViewModel _order;
        public SiCStackAdditionalInfoViewModel Order
        {
            get
            {
                return this._order;
            }
            set
            {
                // Unlike the other setters, this one raises no change notification.
                this._order = value;
            }
        }

        #endregion Brushproperties

        /// This method serves as handling the combo-box handling in the machineType area.
        ///
        /// Here are the following cases for this function:
        ///
        /// If one is selected, the combo-box should be disabled to display to the user, that only one option was valid.
        /// In this case, the first value of the list is selected.
        /// If multiple options are given, all values should be inside the combo-box and a default value might be
        /// selected from the package if existing.
        /// Also if the coming objects were all not selected, the empty list should show only a "no selected" option.
        /// This is distinguished by the length of the return value, not by the isSelected property.
        /// If the length lengths 1, this is not an empty space needed to be filled. Its an already existing value and
        /// should be treated accordingly.
        private void SetMachineType(List<SiSDeviceTypeItem> machineType)
        {
            // Stays -1 unless a kept item is flagged selected.
            int selectedIndex = -1;
            var data = new List<string>();

            foreach (var element in machineType)
            {
                var machType = string.Empty;

                // Device types whose case sets no text, including those that only break and the
                // default case, keep an empty string and are left out of both lists.
                switch (element.m_eDeviceType)
                {
                    // Both variants show the same translated text, so two entries with equal text
                    // can appear in the list.
                    case SiEDeviceType.eM_MCXL:
                    case SiEDeviceType.eM_MCXL_H:
                        machType = SiCLanguageManager.TranslateString("IDS_MCXL", "");
                        break;
                    case SiEDeviceType.eM_DMU:
                        machType = SiCLanguageManager.TranslateString("IDS_DMU", "");
                        break;
                    case SiEDeviceType.eM_MC_LAWINE:
                    case SiEDeviceType.eM_MC_LAWINE_PLUS:
                    case SiEDeviceType.eM_MC_LAWINE_PLUS_TOOTH:
                        break;
                    case SiEDeviceType.eM_MCXL_ALTAIR:
                        machType = SiCLanguageManager.TranslateString("IDS_MCXL_VA", "");
                        break;
                    case SiEDeviceType.eM_MCXL_VEGA:
                        break;
                    case SiEDeviceType.eM_MCXL_HE:
                        machType = SiCLanguageManager.TranslateString("IDS_MCXL_HE", "");
                        break;
                    case SiEDeviceType.eM_MCXL_VX:
                        machType = SiCLanguageManager.TranslateString("IDS_MCXL_VX", "");
                        break;
                    case SiEDeviceType.eM_PC_P17:
                        machType = SiCLanguageManager.TranslateString("IDS_PC_P17", "");
                        break;
                    case SiEDeviceType.eM_MC_XL2:
                        machType = SiCLanguageManager.TranslateString("IDS_MC_XL2", "");
                        break;
                    case SiEDeviceType.eM_MCX5:
                        break;
                    case SiEDeviceType.eM_ORAL_CAM:
                        break;
                    default:
                        break;
                }

                if (!string.IsNullOrEmpty(machType))
                {
                    data.Add(machType);
                    // The data item is added in the same step as its text, keeping the two lists
                    // aligned index for index.
                    this._machineTypeData.Add(element);

                    // A null isSelected counts as not selected. If several items are flagged, the
                    // last one wins, but IndexOf returns the first position holding equal text, so
                    // with two identical texts the index points to the earlier entry.
                    if (element.isSelected.HasValue && element.isSelected.Value)
                    {
                        selectedIndex = data.IndexOf(machType);
                    }
                }
            }

            // With no preselection, an empty list is assigned first, so listeners see a change to
            // an empty list before the filled one.
            if (selectedIndex == -1)
            {
                this.MachineType = new List<string>();
            }

            this.MachineType = data;
            // Runs SetSelectionIndex against the freshly filled _machineTypeData; it raises a
            // change only when an item was flagged, because the current index is already -1.
            this.SelectedMachineTypeIndex = selectedIndex;
        }

        /// This method serves as handling the combo-box handling in the restorationType area. See the SetMachineType method.
        private void SetRestorationType(List<SiSRestorationImportTypeItem> restorationType)
        {
            int selectedIndex = -1;
            var data = new List<string>();

            foreach (var element in restorationType)
            {
                string restType = string.Empty;

                switch (element.m_eRestorationType)
                {
                    case SiERestorationImportType.eRIT_NONE:
                        // NONE maps to a single space, which passes the IsNullOrEmpty check, so it
                        // appears as a blank entry that can be chosen, while unmapped types are
                        // dropped.
                        restType = " ";
                        break;
                    case SiERestorationImportType.eRCT_CROWN:
                        restType = SiCLanguageManager.TranslateString("IDS_eRCT_Crown", "");
                        break;
                    case SiERestorationImportType.eRCT_INLAY:
                        restType = SiCLanguageManager.TranslateString("IDS_eRCT_Inlay", "");
                        break;
                    case SiERestorationImportType.eRCT_VENEER:
                        restType = SiCLanguageManager.TranslateString("IDS_eRCT_Veneer", "");
                        break;
                    case SiERestorationImportType.eRCT_TELESCOPE:
                        restType = SiCLanguageManager.TranslateString("IDS_eRCT_Telescope", "");
                        break;
                    case SiERestorationImportType.eRCT_BRIDGE:
                        restType = SiCLanguageManager.TranslateString("IDS_eRCT_Bridge", "");
                        break;
                    case SiERestorationImportType.eRCT_MARYLAND_BRIDGE:
                        restType = SiCLanguageManager.TranslateString("IDS_eRCT_MarylandBridge", "");
                        break;
                    case SiERestorationImportType.eRCT_INLAYBRIDGE:
                        restType = SiCLanguageManager.TranslateString("IDS_eRCT_InlayBridge", "");
                        break;
                    case SiERestorationImportType.eRCT_SCREWRETAINED_CROWN:
                        restType = SiCLanguageManager.TranslateString("IDS_eRCT_ScrewRetainedCrown", "");
                        break;
                    case SiERestorationImportType.eRCT_SCREWRETAINED_BRIDGE:
                        restType = SiCLanguageManager.TranslateString("IDS_eRCT_ScrewRetainedBridge", "");
                        break;
                    case SiERestorationImportType.eRCT_CERECGUIDE:
                        restType = SiCLanguageManager.TranslateString("IDS_eRCT_CERECGuide", "");
                        break;
                    case SiERestorationImportType.eRCT_SURGICALGUIDE:
                        restType = SiCLanguageManager.TranslateString("IDS_eRCT_SurgicalGuide", "");
                        break;
                    case SiERestorationImportType.eRCT_DENTURE:
                        restType = SiCLanguageManager.TranslateString("IDS_eRCT_Denture", "");
                        break;
                    case SiERestorationImportType.eRCT_PLUGIN_PARTIAL_FRAMEWORK:
                        restType = SiCLanguageManager.TranslateString("IDS_eRCT_PlugInPartialFramework", "");
                        break;
                    case SiERestorationImportType.eRCT_PLUGIN_TRAY:
                        restType = SiCLanguageManager.TranslateString("IDS_eRCT_PlugInTray", "");
                        break;
                    case SiERestorationImportType.eRCT_PLUGIN_MICHIGAN_SPLINT:
                        restType = SiCLanguageManager.TranslateString("IDS_eRCT_PlugInMichiganSplint", "");
                        break;
                    case SiERestorationImportType.eRCT_PLUGIN_MODEL:
                        restType = SiCLanguageManager.TranslateString("IDS_eRCT_PlugInModel", "");
                        break;
                    case SiERestorationImportType.eRCT_1TO1COPY:
                        restType = SiCLanguageManager.TranslateString("IDS_eRCT_OneToOneCopy", "");
                        break;
                    case SiERestorationImportType.eRCT_Misc:
                        restType = SiCLanguageManager.TranslateString("IDS_eRCT_Misc", "");
                        break;
                    default:
                        break;
                }

                // Same filtering, pairing and preselection rules as SetMachineType, including
                // IndexOf finding the first equal text.
                if (!string.IsNullOrEmpty(restType))
                {
                    data.Add(restType);
                    this._restorationTypeData.Add(element);

                    if (element.isSelected.HasValue && element.isSelected.Value)
                    {
                        selectedIndex = data.IndexOf(restType);
                    }
                }
            }

            if (selectedIndex == -1)
            {
                this.RestorationType = new List<string>();
            }

            this.RestorationType = data;
            // UpdatePresenter replaced _restorationTypeData just before this call, so the index is
            // checked against the new items.
            this.SelectedRestorationTypeIndex = selectedIndex;
        }

        private void TimerSendData()
        {
            // Stop followed by Start begins the countdown again, so a run of edits less than 350
            // ms apart produces one send, 350 ms after the last edit.
            if (this._timerSendData != null)
            {
                this._timerSendData.Stop();
                this._timerSendData.Start();
                return;
            }

            //time for sending is set to 350 milliseconds after the last view-model update for additional info.
            this._timerSendData = new System.Timers.Timer(350)
                                       {
                                        AutoReset = false
                                       };
            // A System.Timers.Timer without a synchronizing object raises Elapsed on a thread-pool
            // thread, not on the UI thread.
            this._timerSendData.Elapsed += this.TimerElapsed;
            this._timerSendData.Start();
        }

        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Queues TimerEnd on the WPF dispatcher without waiting, so the properties are read
            // and the message is sent on the dispatcher's thread.
            Application.Current.Dispatcher.BeginInvoke(new ThreadStart(this.TimerEnd));
        }

        private void TimerEnd()
        {
            // A fresh item is built on every send and marked selected; only the chosen entry of
            // each list goes into it.
            var message = new SiSMessageWFASelectionListData();
            var additionalInfoItem = new SiSStackAdditionalInfo();
            additionalInfoItem.isSelected = true;
            additionalInfoItem.m_sFileName = this.FileName;
            additionalInfoItem.m_sDentist = this.Dentist;
            additionalInfoItem.m_sPatient = this.Patient;
            additionalInfoItem.m_sOrderNr = this.Ordernumber;
            additionalInfoItem.m_sTechnician = this.Technician;
            additionalInfoItem.m_sGUIDPreviewImage = this._guidPreviewImage;

            additionalInfoItem.m_MachineTypeList = new List<SiSDeviceTypeItem>();
            // An index of -1, or one at or past the display count, adds nothing and leaves an
            // empty list in the message. The display and data lists grow together, so a passing
            // index is valid for the data list.
            if ((this.MachineType.Count > this.SelectedMachineTypeIndex) && (this.SelectedMachineTypeIndex >= 0))
            {
                additionalInfoItem.m_MachineTypeList.Add(this._machineTypeData[this.SelectedMachineTypeIndex]);
            }

            additionalInfoItem.m_RestorationTypeList = new List<SiSRestorationImportTypeItem>();
            if ((this.RestorationType.Count > this.SelectedRestorationTypeIndex) && (this.SelectedRestorationTypeIndex >= 0))
            {
                additionalInfoItem.m_RestorationTypeList.Add(this._restorationTypeData[this.SelectedRestorationTypeIndex]);
            }

            additionalInfoItem.m_ManufacturerList = new List<SiSBlockCompanyInfo>();
            // After a company change the material and processing lists are empty and their indices
            // are -1, so those two lists go out empty until a new choice is made.
            if ((this.Company.Count > this.SelectedCompanyIndex) && (this.SelectedCompanyIndex >= 0))
            {
                additionalInfoItem.m_ManufacturerList.Add(this._companyData[this.SelectedCompanyIndex]);
            }

            additionalInfoItem.m_MaterialList = new List<SiSMaterial>();
            if ((this.Material.Count > this.SelectedMaterialIndex) && (this.SelectedMaterialIndex >= 0))
            {
                additionalInfoItem.m_MaterialList.Add(this._materialData[this.SelectedMaterialIndex]);
            }

            additionalInfoItem.m_MaterialProcessingList = new List<SiSMaterialProcessing>();
            if ((this.ProcessingMode.Count > this.SelectedProcessingModeIndex) && (this.SelectedProcessingModeIndex >= 0))
            {
                additionalInfoItem.m_MaterialProcessingList.Add(this._processingModeData[this.SelectedProcessingModeIndex]);
            }

            // Only non-empty date text is validated; empty text leaves m_sDate as the new item
            // holds it.
            if (this.VisibleDate.Length > 0)
            {
                // Besides returning the date, ValidateDate may change DateError, which schedules
                // one more send through the handler.
                additionalInfoItem.m_sDate = this.ValidateDate();
            }

            // The item is marked valid only when the date did not come back as the ignore
            // template, so an unparsable date leaves the flag as the new item holds it.
            if (!VelleVan.Consts.SiSStringTemplates.GetIgnore().Equals(additionalInfoItem.m_sDate, StringComparison.Ordinal))
            {
                additionalInfoItem.m_bUserInputValid = true;
            }

            message.m_StackAdditionalInfo = additionalInfoItem;
            // The message goes out as a deselect click aimed at the stack additional info target,
            // through the manager's single instance.
            message.selectionClickType = SiESelectionClickType.eDESELECT;
            message.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.eSTACK_ADDITIONAL_INFO);

            SiCSelectionListManager.Instance.Send(message);
        }

        private string ValidateDate()
        {
            DateTime dateTmp;
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            DateTimeStyles styles = DateTimeStyles.None;
            // An exact parse against the culture's short date pattern with no styles, so text in
            // another layout or with extra spaces fails; with a pattern of dd.MM.yyyy, for
            // example, text using slashes is rejected.
            string format = culture.DateTimeFormat.ShortDatePattern;
            bool success = DateTime.TryParseExact(this.VisibleDate, format, culture, styles, out dateTmp);

            if (!success)
            {
                SiCAPIResourceManager Resources = SiCAPIResourceManager.Instance;
                // The error is written only when none is shown yet, so a repeated failure neither
                // changes DateError nor raises another change.
                if (string.IsNullOrEmpty(this.DateError))
                {
                    // The message is the translated text, a space, and the expected pattern, so
                    // the user sees the format to type.
                    this.DateError = $"{SiCLanguageManager.TranslateString("IDS_INVALID_DATE", "")} {culture.DateTimeFormat.ShortDatePattern}";
                }

                // TimerEnd compares against this template to leave the item marked invalid.
                return SiSStringTemplates.GetIgnore();
            }
            else
            {
                // Cleared only when not already empty. A null DateError counts as not empty, so
                // the first success after construction also sets it and raises one change, which
                // causes one more send; after that, successes change nothing.
                if (this.DateError != string.Empty)
                {
                    this.DateError = string.Empty;
                }

                // Normalized to a four-digit year, two-digit month and two-digit day, whatever
                // culture the text was typed in.
                return dateTmp.ToString("yyyyMMdd");
            }
        }

        public void UpdatePresenter(string fileName,
                                    string index,
                                    string dentist,
                                    string date,
                                    string technician,
                                    string orderNumber,
                                    string patient,
                                    string guidPreviewImage,
                                    List<SiSDeviceTypeItem> machineType,
                                    bool? machineSelectionActive,
                                    List<SiSRestorationImportTypeItem> restorationType,
                                    bool? restorationSelectionActive,
                                    List<SiSBlockCompanyInfo> manufacturer,
                                    List<SiSMaterial> material,
                                    List<SiSMaterialProcessing> processing,
                                    bool? materialSelectionSequenceActive,
                                    bool bValidDate)
        {
            // Keeps the handler quiet for the whole fill; if any step throws, for example a
            // foreach over a null list, the flag stays true and later edits no longer send.
            this._update = true;
            this.FileName = fileName;
            this.Index = index;
            this.Dentist = dentist;
            this.Technician = technician;
            this.Ordernumber = orderNumber;
            this.Patient = patient;

            // Kept for TimerEnd and also passed on to build the preview image.
            this._guidPreviewImage = guidPreviewImage;

            // All indices are reset before any list is replaced, so SetSelectionIndex never clears
            // the flag of an old position in a new data list, and each index setter below raises a
            // change only when an incoming item is flagged selected.
            this._selectedCompanyIndex = this._selectedMachineTypeIndex = this._selectedMaterialIndex = this._selectedProcessingModeIndex = this._selectedRestorationTypeIndex = -1;

            // When bValidDate is false or the date is null, Date and the cached VisibleDate keep
            // their values, including any text the user has typed.
            if (bValidDate)
            {
                if(date != null)
                {
                    this.Date = date;
                    // Clearing the cache makes the next VisibleDate read convert the new Date, and
                    // the raised change prompts bindings to do that read.
                    this._visibleDate = null;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("VisibleDate"));
                }
            }

            // The data list starts empty and takes each displayed item, so a display index finds
            // its item here. The same holds for restoration type, maker, material and processing.
            this._machineTypeData = new List<SiSDeviceTypeItem>();
            SetMachineType(machineType);

            // The image is rebuilt from the id on every update, even when the id is unchanged.
            PreviewImageSource = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(guidPreviewImage);

            // A null flag leaves the current enable state in place.
            if (machineSelectionActive != null)
            {
                this.MachineSelectionActive = (bool)machineSelectionActive;
            }

            this._restorationTypeData = new List<SiSRestorationImportTypeItem>();
            SetRestorationType(restorationType);

            // Company entries with an empty name are dropped; the shown text is the name itself
            // and is not translated.
            var manData = new List<string>();
            int sInd = -1;
            this._companyData = new List<SiSBlockCompanyInfo>();
            foreach (var element in manufacturer)
            {
                if (!string.IsNullOrEmpty(element.m_Name))
                {
                    manData.Add(element.m_Name);
                    this._companyData.Add(element);

                    if (element.isSelected.HasValue && element.isSelected.Value)
                    {
                        sInd = manData.IndexOf(element.m_Name);
                    }
                }
            }

            if (sInd == -1)
            {
                this.Company = new List<string>();
            }

            this.Company = manData;
            // This setter empties the material and processing lists from the previous update
            // before they are rebuilt below; it raises a change only when an incoming company was
            // flagged.
            this.SelectedCompanyIndex = sInd;

            sInd = -1;
            var matData = new List<string>();
            this._materialData = new List<SiSMaterial>();
            foreach (var element in material)
            {
                if (!string.IsNullOrEmpty(element.m_MaterialName))
                {
                    matData.Add(element.m_MaterialName);
                    this._materialData.Add(element);

                    if (element.isSelected.HasValue && element.isSelected.Value)
                    {
                        sInd = matData.IndexOf(element.m_MaterialName);
                    }
                }
            }

            if (sInd == -1)
            {
                this.Material = new List<string>();
            }

            this.Material = matData;
            // When a material is preselected, the setter empties the previous processing lists,
            // which are replaced next.
            this.SelectedMaterialIndex = sInd;

            sInd = -1;
            var procData = new List<string>();
            this._processingModeData = new List<SiSMaterialProcessing>();
            foreach (var element in processing)
            {
                // The display text is looked up by a key made from "IDS_" and the text of the
                // processing mode value; an entry whose lookup gives empty text is dropped along
                // with its data item.
                var temp = element.eProcessingMode;
                var procMode = SiCLanguageManager.TranslateString("IDS_" + temp, "");

                if (!string.IsNullOrEmpty(procMode))
                {
                    procData.Add(procMode);
                    this._processingModeData.Add(element);

                    if (element.isSelected.HasValue && element.isSelected.Value)
                    {
                        sInd = procData.IndexOf(procMode);
                    }
                }
            }

            if (sInd == -1)
            {
                this.ProcessingMode = new List<string>();
            }

            this.ProcessingMode = procData;
            this.SelectedProcessingModeIndex = sInd;

            // The enable flags are applied last, after every list and index is in place.
            if (restorationSelectionActive != null)
            {
                this.RestorationSelectionActive = (bool)restorationSelectionActive;
            }

            if (materialSelectionSequenceActive != null)
            {
                // Setting this also announces CompanySelectionActive, MaterialSelectionActive and
                // ProcessingModeSelectionActive; when the argument is null, those three are not
                // re-announced during the update.
                this.MaterialSelectionSequenceActive = (bool)materialSelectionSequenceActive;
            }

            // From here on, property changes reach the sending logic again.
            this._update = false;
        }

        protected virtual void OnUnloaded(RoutedEventArgs e)
        {
            // Stopping the timer discards a pending debounced send, but a TimerEnd already queued
            // on the dispatcher still runs.
            if (this._timerSendData != null)
            {
                this._timerSendData.Stop();
                this._timerSendData = null;
            }
        }

        private void SiCStackInfoPresenter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes raised during UpdatePresenter are ignored, so incoming data is never echoed
            // back as a send.
            if (!this._update)
            {
                // A selection change sends at once. A timer that is already running is not
                // stopped, so a pending text edit still sends separately when it expires.
                if (e.PropertyName.Equals("SelectedMachineTypeIndex") ||
                    e.PropertyName.Equals("SelectedRestorationTypeIndex") ||
                    e.PropertyName.Equals("SelectedCompanyIndex") ||
                    e.PropertyName.Equals("SelectedMaterialIndex") ||
                    e.PropertyName.Equals("SelectedProcessingModeIndex"))
                {
                    this.TimerEnd();
                }
                else
                {
                    // Every other change, including text fields, VisibleDate, DateError, the
                    // lists, the enable flags and the preview image, restarts the debounced send.
                    this.TimerSendData();
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Raised only when subscribers exist; after construction the class's own handler is
            // always one of them, so every raised change passes through it.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, args);
            }
        }
    }
}
