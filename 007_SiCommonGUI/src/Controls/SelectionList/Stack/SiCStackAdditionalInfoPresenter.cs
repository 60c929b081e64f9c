namespace SiCommonGUI.Controls.SelectionList.Stack
{
    using SiCommonGUI.Converters;
    using SiCommonGUI.Helpers;
    using SiCommonGUI.RestartManager;
    using SiCommonGUI.ViewModel.Data;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Timers;
    using System.Windows;
    using System.Windows.Media;
    using FenraNo.Manager;
    using VelleVan.Consts;
    using System.Threading;

    /// <summary>
    /// Presenter for the additional information of a stack entry
    /// (order data, preview image, machine, restoration and material selection).
    /// </summary>
    public class SiCStackAdditionalInfoPresenter : INotifyPropertyChanged
    {
        #region fields
        /// <summary>
        /// True if Update is in progress. Avoid double load. UpdatePresenter() method can't raise the events.
        /// </summary>
        private bool _update;
        
        /// <summary>
        /// GUID preview image string
        /// </summary>
        private string _guidPreviewImage;

        /// <summary>
        /// Timer to watch events from additional info changes.
        /// </summary>
        private System.Timers.Timer _timerSendData;

        /// <summary>
        /// Current date format
        /// </summary>
        private SiCStringToDateStringConverter _dateConverter;
        private string _fileName;
        private string _index;
        private string _dentist;
        private string _patient;
        private string _technician;
        private string _orderNumber;
        private string _date = string.Empty;
        private List<string> _machineType = new List<string>();
        private List<SiSDeviceTypeItem> _machineTypeData = new List<SiSDeviceTypeItem>();
        private List<string> _restorationType = new List<string>();
        private List<SiSRestorationImportTypeItem> _restorationTypeData = new List<SiSRestorationImportTypeItem>();
        private int _selectedMachineTypeIndex;
        private int _selectedRestorationTypeIndex;
        private bool _machineSelectionActive = true;
        private bool _restorationSelectionActive = true;
        private bool _materialSelectionSequenceActive = true;
        private List<string> _company = new List<string>();
        private List<SiSBlockCompanyInfo> _companyData = new List<SiSBlockCompanyInfo>();
        private List<string> _material = new List<string>();
        private List<SiSMaterial> _materialData = new List<SiSMaterial>();
        private List<string> _processingMode = new List<string>();
        private List<SiSMaterialProcessing> _processingModeData = new List<SiSMaterialProcessing>();
        private int _selectedCompanyIndex;
        private int _selectedMaterialIndex;
        private int _selectedProcessingModeIndex;
        private string _visibleDate;
        private string _dateError;
        private SiCStackAdditionalInfoViewModel _order;
        private ImageSource _previewImageSource;
        #endregion

        /// <summary>
        /// Constructor with parameters to initialize the object data.
        /// </summary>
        /// <param name="fileName">Filename displayed as title</param>
        /// <param name="index">Order number in the list as string</param>
        /// <param name="dentist">Dentist displayed into the text box</param>
        /// <param name="date">Date displayed into the text box</param>
        /// <param name="technician">Technician displayed into the text box</param>
        /// <param name="orderNumber">Order number displayed into the text box</param>
        /// <param name="patient">Patient displayed into the text box</param>
        /// <param name="guidPreviewImage">GUID preview image string</param>
        /// <param name="machineType">Collection of machine type</param>
        /// <param name="machineSelectionActive">Machine selection active flag</param>
        /// <param name="restorationType">Collection of restoration type</param>
        /// <param name="restorationSelectionActive">Restoration selection active flag</param>
        /// <param name="manufacturer">Collection of manufacturer</param>
        /// <param name="material">Collection of material</param>
        /// <param name="processing">Collection of processing mode</param>
        /// <param name="materialSelectionSequenceActive">Material selection is active flag</param>
        public SiCStackAdditionalInfoPresenter(
            string fileName,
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
            // Must exist before VisibleDate is first read, since the getter converts through it.
            _dateConverter = new SiCStringToDateStringConverter();

            UpdatePresenter(
                fileName,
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
                  
            // Subscribed only after the initial fill, so construction itself never sends. From
            // here on every property change of this object passes through the handler.
            this.PropertyChanged += new PropertyChangedEventHandler(SiCStackInfoPresenter_PropertyChanged);
        }

        /// <summary>
        /// Helper method to set the machine type collection
        /// </summary>
        /// <param name="machineType">List of machine type</param>
        private void SetMachineType(List<SiSDeviceTypeItem> machineType)
        {
            int currenSelectionyIndex = -1;
            List<string> selectedMachineType = new List<string>();
            List<SiSDeviceTypeItem> shownMachineType = new List<SiSDeviceTypeItem>();
            foreach (SiSDeviceTypeItem item in machineType)
            {
                string str = string.Empty;
                switch (item.m_eDeviceType)
                {
                    case SiEDeviceType.E_DEVICE_DMU:
                        str = SiCLanguageManager.TranslateString("IDS_DMU", "");
                        break;

                    case SiEDeviceType.E_DEVICE_MC_XL:
                    // These three device types share one label.
                    case SiEDeviceType.E_DEVICE_DZR:
                    case SiEDeviceType.E_DEVICE_MC_XL_3D_SCAN:
                        str = SiCLanguageManager.TranslateString("IDS_MCXL", "");
                        break;

                    case SiEDeviceType.E_DEVICE_MC_XL_HE:
                        str = SiCLanguageManager.TranslateString("IDS_MCXL_HE", "");
                        break;

                    case SiEDeviceType.E_DEVICE_MC_XL_VA:
                        str = SiCLanguageManager.TranslateString("IDS_MCXL_VA", "");
                        break;

                    case SiEDeviceType.E_DEVICE_MC_XL_VX:
                        str = SiCLanguageManager.TranslateString("IDS_MCXL_VX", "");
                        break;

                    case SiEDeviceType.E_DEVICE_MC_XL_2:
                        str = SiCLanguageManager.TranslateString("IDS_MC_XL2", "");
                        break;

                    case SiEDeviceType.E_DEVICE_PC_P17:
                        str = SiCLanguageManager.TranslateString("IDS_PC_P17", "");
                        break;
                    default:
                        break;
                }

                // Device types without a case, or with an empty translation, are left out, so the
                // display list can be shorter than machineType. If several items are flagged, the
                // last one flagged wins.
                if (!string.IsNullOrEmpty(str))
                {
                    selectedMachineType.Add(str);
                    shownMachineType.Add(item);
                    if (item.isSelected.HasValue && item.isSelected.Value)
                    {
                        currenSelectionyIndex = selectedMachineType.IndexOf(str);
                    }
                }
            }
            
            // When nothing is selected, bound views first get an empty list and then the new one,
            // so MachineType is raised twice.
            if (currenSelectionyIndex == -1)
            {
                this.MachineType = new List<string>();
            }
            
            this.MachineType = selectedMachineType;
            _machineTypeData = shownMachineType;
            // Runs after the data list was replaced and the index reset to -1, so the setter only
            // flags the item in the new data.
            this.SelectedMachineTypeIndex = currenSelectionyIndex;
        }
        
        /// <summary>
        /// Helper method to set the restoration type collection
        /// </summary>
        /// <param name="restorationType">List of restoration type</param>
        private void SetRestorationType(List<SiSRestorationImportTypeItem> restorationType)
        {
            int currenSelectionyIndex = -1;
            List<string> selectedRestorationType = new List<string>();
            List<SiSRestorationImportTypeItem> shownRestorationType = new List<SiSRestorationImportTypeItem>();
            foreach (SiSRestorationImportTypeItem item in restorationType)
            {
                string str = string.Empty;
                switch (item.m_eRestorationType)
                {
                    case SiERestorationImportType.E_None:
                        // A single space instead of an empty string, so E_None passes the
                        // IsNullOrEmpty check below and stays as a blank, selectable entry.
                        str = " ";
                        break;
                    case SiERestorationImportType.E_Crown:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_Crown", "");
                        break;
                    case SiERestorationImportType.E_Inlay:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_Inlay", "");
                        break;
                    case SiERestorationImportType.E_Veneer:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_Veneer", "");
                        break;
                    case SiERestorationImportType.E_Telescope:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_Telescope", "");
                        break;
                    case SiERestorationImportType.E_Bridge:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_Bridge", "");
                        break;
                    case SiERestorationImportType.E_MarylandBridge:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_MarylandBridge", "");
                        break;
                    case SiERestorationImportType.E_InlayBridge:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_InlayBridge", "");
                        break;
                    case SiERestorationImportType.E_ScrewRetainedCrown:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_ScrewRetainedCrown", "");
                        break;
                    case SiERestorationImportType.E_ScrewRetainedBridge:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_ScrewRetainedBridge", "");
                        break;
                    case SiERestorationImportType.E_SurgicalGuide:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_SurgicalGuide", "");
                        break;
                    case SiERestorationImportType.E_CERECGuide:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_CERECGuide", "");
                        break;
                    case SiERestorationImportType.E_Denture:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_Denture", "");
                        break;
                    case SiERestorationImportType.E_DentureBasePrint:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_DentureBasePrint", "");
                        break;
                    case SiERestorationImportType.E_DentureTryInPrint:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_DentureTryInPrint", "");
                        break;
                    case SiERestorationImportType.E_ToothArch:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_ToothArch", "");
                        break;
                    case SiERestorationImportType.E_PlugInPartialFramework:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_PlugInPartialFramework", "");
                        break;
                    case SiERestorationImportType.E_PlugInTray:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_PlugInTray", "");
                        break;
                    case SiERestorationImportType.E_PlugInMichiganSplint:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_PlugInMichiganSplint", "");
                        break;
                    case SiERestorationImportType.E_PlugInModel:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_PlugInModel", "");
                        break;
                    case SiERestorationImportType.E_ModelStump:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_ModelStump", "");
                        break;
                    case SiERestorationImportType.E_ModelGingivamask:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_ModelGingivamask", "");
                        break;
                    case SiERestorationImportType.E_IndirectBondingTray:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_IndirectBondingTray", "");
                        break;
                    case SiERestorationImportType.E_OneToOneCopy:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_OneToOneCopy", "");
                        break;
                    case SiERestorationImportType.E_Misc:
                        str = SiCLanguageManager.TranslateString("IDS_eRCT_Misc", "");
                        break;
                    default:
                        break;
                }

                // Restoration types without a case are left out of the display list; among flagged
                // items the last one wins.
                if (!string.IsNullOrEmpty(str))
                {
                    selectedRestorationType.Add(str);
                    shownRestorationType.Add(item);
                    if (item.isSelected.HasValue && item.isSelected.Value)
                    {
                        currenSelectionyIndex = selectedRestorationType.IndexOf(str);
                    }
                }
            }
            
            if (currenSelectionyIndex == -1)
            {
                this.RestorationType = new List<string>();
            }

            this.RestorationType = selectedRestorationType;
            _restorationTypeData = shownRestorationType;
            this.SelectedRestorationTypeIndex = currenSelectionyIndex;
        }

        /// <summary>
        /// Gets or sets filename property
        /// </summary>
        public string FileName
        {
            get
            {
                return _fileName;
            }

            set
            {
                _fileName = value;
                OnPropertyChanged(new PropertyChangedEventArgs("FileName"));
            }
        }

        /// <summary>
        /// Gets or sets index property
        /// </summary>
        public string Index
        {
            get
            {
                return _index;
            }

            set
            {
                _index = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Index"));
            }
        }

        /// <summary>
        /// Gets or sets denstist property
        /// </summary>
        public string Dentist
        {
            get
            {
                return _dentist;
            }

            set
            {
                _dentist = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Dentist"));
            }
        }

        /// <summary>
        /// Gets or sets patient property
        /// </summary>
        public string Patient
        {
            get
            {
                return _patient;
            }

            set
            {
                _patient = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Patient"));
            }
        }

        /// <summary>
        /// Gets or sets technician property
        /// </summary>
        public string Technician
        {
            get
            {
                return _technician;
            }

            set
            {
                _technician = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Technician"));
            }
        }
        
        /// <summary>
        /// Gets or sets order number property
        /// </summary>
        public string Ordernumber
        {
            get
            {
                return _orderNumber;
            }

            set
            {
                _orderNumber = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Ordernumber"));
            }
        }

        /// <summary>
        /// Gets or sets date property
        /// </summary>
        public string Date
        {
            get 
            {
                return _date;
            }

            set
            {
                _date = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Date"));
            }
        }
        
        /// <summary>
        /// Gets or sets machine type property
        /// </summary>
        public List<string> MachineType
        {
            get 
            {
                return _machineType;
            }

            set
            {
                _machineType = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MachineType"));
            }
        }
        
        /// <summary>
        /// Gets or sets selected machine type index property
        /// </summary>
        public int SelectedMachineTypeIndex
        {
            get 
            {
                return _selectedMachineTypeIndex;
            }

            set
            {
                if (SetSelectionIndex<SiSDeviceTypeItem>(value, _selectedMachineTypeIndex, ref _machineTypeData))
                {
                    _selectedMachineTypeIndex = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedMachineTypeIndex"));
                }
            }
        }

        /// <summary>
        /// Gets or sets restoration type property
        /// </summary>
        public List<string> RestorationType
        {
            get 
            {
                return _restorationType;
            }

            set
            {
                _restorationType = value;
                OnPropertyChanged(new PropertyChangedEventArgs("RestorationType"));
            }
        }
        
        /// <summary>
        /// Gets or sets selected restoration type index property
        /// </summary>
        public int SelectedRestorationTypeIndex
        {
            get 
            {
                return _selectedRestorationTypeIndex;
            }

            set
            {
                if (SetSelectionIndex<SiSRestorationImportTypeItem>(value, _selectedRestorationTypeIndex, ref _restorationTypeData))
                {
                    _selectedRestorationTypeIndex = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedRestorationTypeIndex"));
                }
            }
        }

        /// <summary>
        /// Gets or sets machine selection active
        /// </summary>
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
        
        /// <summary>
        /// Gets or sets restoration selection active
        /// </summary>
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

        /// <summary>
        /// Helper method to set the list
        /// </summary>
        /// <typeparam name="T">SiSListItemInfoBase template</typeparam>
        /// <param name="selectedIndex">New index to select</param>
        /// <param name="currentIndex">Current selected index</param>
        /// <param name="dataList">Machine Type or Restoration Type data</param>
        /// <returns>True if there is updated the current list. 
        /// False if selectedIndex is -1 and there was a selection in the list dataList.
        /// False if current selected index is the same than selected index -> nothing change.</returns>
        private bool SetSelectionIndex<T>(int selectedIndex, int currentIndex, ref List<T> dataList)
            where T : SiSListItemInfoBase
        {
            // Keeps the isSelected flags of dataList in step with the index. Both indexes must be
            // -1 or inside dataList, or the indexer throws ArgumentOutOfRangeException. T derives
            // from a class, so the flags change on the same items the caller handed to
            // UpdatePresenter. Example: current 1, new 3 clears item 1, sets item 3 and returns
            // true. New equal to current rewrites the flag and returns false, so the caller raises
            // no notification. -1 over -1 also returns false.
            if (selectedIndex == -1 && currentIndex != -1)
            {
                // a selection can't be removed once it is set
                return false;
            }

            if (selectedIndex > -1)
            {
                if (currentIndex > -1)
                {
                    // The current selection has to be deselected.
                    dataList[currentIndex].isSelected = false;
                }

                // Set the new selection
                dataList[selectedIndex].isSelected = true;
            }

            return currentIndex != selectedIndex;
        }

        /// <summary>
        /// Gets or sets material selection sequence active (the complete "Company/Material/Mode" line) property
        /// </summary>
        public bool MaterialSelectionSequenceActive
        {
            get 
            {
                return _materialSelectionSequenceActive;
            }

            set
            {
                _materialSelectionSequenceActive = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MaterialSelectionSequenceActive"));
                // The three derived flags depend on this one, so their bindings are refreshed
                // together with it.
                OnPropertyChanged(new PropertyChangedEventArgs("CompanySelectionActive"));
                OnPropertyChanged(new PropertyChangedEventArgs("MaterialSelectionActive"));
                OnPropertyChanged(new PropertyChangedEventArgs("ProcessingModeSelectionActive"));
            }
        }

        /// <summary>
        /// Gets company selection active 
        /// </summary>
        public bool CompanySelectionActive
        {
            get
            {
                // The company, material and processing pickers unlock in sequence. Company needs a
                // restoration type, material needs a company, and processing mode needs a
                // material. Bindings re-read these getters only when
                // MaterialSelectionSequenceActive raises its notifications.
                return this.MaterialSelectionSequenceActive && (_selectedRestorationTypeIndex >= 0);
            }
        }

        /// <summary>
        /// Gets material selection active 
        /// </summary>
        public bool MaterialSelectionActive
        {
            get
            {
                return this.MaterialSelectionSequenceActive && (_selectedCompanyIndex >= 0);
            }
        }

        /// <summary>
        /// Gets processing mode selection active 
        /// </summary>
        public bool ProcessingModeSelectionActive
        {
            get
            {
                return this.MaterialSelectionSequenceActive && (_selectedMaterialIndex >= 0);
            }
        }

        /// <summary>
        /// Gets or sets visible date property
        /// </summary>
        public string VisibleDate
        {
            get 
            {
                // Converted from Date with the current culture on first read and then cached.
                // Later changes to Date don't refresh it; only the setter replaces it.
                // ValidateDate parses it back with the same culture's short date pattern.
                if (_visibleDate == null)
                {
                    _visibleDate = _dateConverter.Convert(
                        Date,
                        typeof(string),
                        null,
                        Thread.CurrentThread.CurrentCulture).ToString();
                    
                    return _visibleDate;
                }
                else
                {
                    return _visibleDate;
                }
            }

            set
            {
                _visibleDate = value;
                OnPropertyChanged(new PropertyChangedEventArgs("VisibleDate"));
            }
        }

        /// <summary>
        /// Gets or sets date error property
        /// </summary>
        public string DateError
        {
            get
            {
                return _dateError;
            }

            set
            {
                _dateError = value;
                OnPropertyChanged(new PropertyChangedEventArgs("DateError"));
            }
        }

        /// <summary>
        /// Gets or sets group property as SiCStackAdditionalInfoViewModel
        /// </summary>
        public SiCStackAdditionalInfoViewModel Order
        {
            get
            {
                return _order;
            }

            set
            {
                // Raises no notification, so setting it never triggers a send.
                _order = value;
            }
        }

        /// <summary>
        /// Gets or sets PreviewImageSource property
        /// </summary>
        public ImageSource PreviewImageSource 
        {
            get
            {
                return _previewImageSource;
            }

            set
            {
                _previewImageSource = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PreviewImageSource"));
            }
        }

        /// <summary>
        /// Gets or sets company property
        /// </summary>
        public List<string> Company
        {
            get 
            {
                return _company;
            }

            set
            {
                _company = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Company"));
            }
        }

        /// <summary>
        /// Gets or sets material property
        /// </summary>
        public List<string> Material
        {
            get 
            {
                return _material;
            }

            set
            {
                _material = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Material"));
            }
        }

        /// <summary>
        /// Gets or sets processing mode property
        /// </summary>
        public List<string> ProcessingMode
        {
            get 
            {
                return _processingMode;
            }

            set
            {
                _processingMode = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ProcessingMode"));
            }
        }

        /// <summary>
        /// Gets or sets selected company index property
        /// </summary>
        public int SelectedCompanyIndex
        {
            get 
            {
                return _selectedCompanyIndex;
            }

            set
            {
                if (SetSelectionIndex<SiSBlockCompanyInfo>(value, _selectedCompanyIndex, ref _companyData))
                {
                    // A new company invalidates the dependent choices. The material and processing
                    // lists and data are cleared in place and their indexes set to -1, without
                    // raising Material or ProcessingMode notifications. Outside an update, the
                    // SelectedCompanyIndex notification then sends at once, with empty material
                    // and processing lists.
                    _selectedCompanyIndex = value;
                    _material.Clear();
                    _processingMode.Clear();
                    _materialData.Clear();
                    _processingModeData.Clear();
                    _selectedMaterialIndex = -1;
                    _selectedProcessingModeIndex = -1;
                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedCompanyIndex"));
                }
            }
        }

        /// <summary>
        /// Gets or sets selected material index property
        /// </summary>
        public int SelectedMaterialIndex
        {
            get 
            {
                return _selectedMaterialIndex;
            }

            set
            {
                if (SetSelectionIndex<SiSMaterial>(value, _selectedMaterialIndex, ref _materialData))
                {
                    // A new material clears the processing mode list and data in place and resets
                    // its index, without a ProcessingMode notification.
                    _selectedMaterialIndex = value;
                    _processingMode.Clear();
                    _processingModeData.Clear();
                    _selectedProcessingModeIndex = -1;
                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedMaterialIndex"));
                }
            }
        }

        /// <summary>
        /// Gets or sets selected processing mode index property
        /// </summary>
        public int SelectedProcessingModeIndex
        {
            get 
            {
                return _selectedProcessingModeIndex;
            }

            set
            {
                if (SetSelectionIndex<SiSMaterialProcessing>(value, _selectedProcessingModeIndex, ref _processingModeData))
                {
                    _selectedProcessingModeIndex = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedProcessingModeIndex"));
                }
            }
        }   

        /// <summary>
        /// Helper timer method to send the order data to the controller after a short delay
        /// </summary>
        private void TimerSendData()
        {
            if (_timerSendData != null)
            {
                _timerSendData.Stop();
                _timerSendData.Start();
            }
            else
            {
                // create the timer
                _timerSendData = new System.Timers.Timer(350);
                _timerSendData.AutoReset = false;
                _timerSendData.Elapsed += new ElapsedEventHandler(TimerElapsed);
                _timerSendData.Start();
            }
        }

        /// <summary>
        /// Callback for TimerElapsed event
        /// </summary>
        /// <param name="sender">Not used param</param>
        /// <param name="e">Not used param</param>
        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed of System.Timers.Timer runs on a thread pool thread, so TimerEnd is queued
            // to the dispatcher. Without a current application the send is dropped.
            if (System.Windows.Application.Current != null)
            {
                // Move to page dispatcher thread.
                Application.Current.Dispatcher.BeginInvoke(new System.Threading.ThreadStart(TimerEnd));
            }
        }

        /// <summary>
        /// Helper timer method
        /// </summary>
        private void TimerEnd()
        {
            // The composite class
            SiSMessageWFASelectionListData asiSMessageWFASelectionListData = new SiSMessageWFASelectionListData();

            // The additional info data
            SiSStackAdditionalInfo siSImportAdditionalInfo = new SiSStackAdditionalInfo();

            // Each list sent holds at most the selected item. It holds none when the index is -1
            // or not below the display list count.
            siSImportAdditionalInfo.isSelected = true;
            siSImportAdditionalInfo.m_sFileName = FileName;
            siSImportAdditionalInfo.m_sDentist = Dentist;
            siSImportAdditionalInfo.m_sPatient = Patient;
            siSImportAdditionalInfo.m_sOrderNr = Ordernumber;
            siSImportAdditionalInfo.m_sTechnician = Technician;
            
            siSImportAdditionalInfo.m_sGUIDPreviewImage = _guidPreviewImage;

            siSImportAdditionalInfo.m_MachineTypeList = new List<SiSDeviceTypeItem>();
            if (this.MachineType.Count > this.SelectedMachineTypeIndex && this.SelectedMachineTypeIndex >= 0)
            {
                siSImportAdditionalInfo.m_MachineTypeList.Add(_machineTypeData[this.SelectedMachineTypeIndex]);
            }

            siSImportAdditionalInfo.m_RestorationTypeList = new List<SiSRestorationImportTypeItem>();
            if (this.RestorationType.Count > this.SelectedRestorationTypeIndex && this.SelectedRestorationTypeIndex >= 0)
            {
                siSImportAdditionalInfo.m_RestorationTypeList.Add(_restorationTypeData[this.SelectedRestorationTypeIndex]);
            }

            siSImportAdditionalInfo.m_ManufacturerList = new List<SiSBlockCompanyInfo>();
            if (this.Company.Count > this.SelectedCompanyIndex && this.SelectedCompanyIndex >= 0)
            {
                siSImportAdditionalInfo.m_ManufacturerList.Add(_companyData[this.SelectedCompanyIndex]);
            }

            siSImportAdditionalInfo.m_MaterialList = new List<SiSMaterial>();
            if (this.Material.Count > this.SelectedMaterialIndex && this.SelectedMaterialIndex >= 0)
            {
                siSImportAdditionalInfo.m_MaterialList.Add(_materialData[this.SelectedMaterialIndex]);
            }

            siSImportAdditionalInfo.m_MaterialProcessingList = new List<SiSMaterialProcessing>();
            if (this.ProcessingMode.Count > this.SelectedProcessingModeIndex && this.SelectedProcessingModeIndex >= 0)
            {
                siSImportAdditionalInfo.m_MaterialProcessingList.Add(_processingModeData[this.SelectedProcessingModeIndex]);
            }

            // An empty VisibleDate skips validation, so m_sDate keeps whatever a new
            // SiSStackAdditionalInfo starts with.
            if (this.VisibleDate.Length > 0)
            {
                siSImportAdditionalInfo.m_sDate = ValidateDate();
            }

            // The input counts as valid unless the date came back as the ignore template. Instance
            // Equals returns false for a null argument, so a null m_sDate also marks it valid.
            // Otherwise m_bUserInputValid keeps its initial value.
            if (!SiSStringTemplates.GetIgnore().Equals(siSImportAdditionalInfo.m_sDate, StringComparison.Ordinal))
            {
                siSImportAdditionalInfo.m_bUserInputValid = true;
            }

            asiSMessageWFASelectionListData.m_StackAdditionalInfo = siSImportAdditionalInfo;
            asiSMessageWFASelectionListData.selectionClickType = SiESelectionClickType.E_SINGLECLICK_SELECTED;

            // SOURCE
            // create selection key for list instance 
            asiSMessageWFASelectionListData.selectionListKey = new SiCSelectionListKey(
                                    SiESelectionTarget.E_COM_STACK_ADDITIONAL_INFO_DATA);

            SiCSelectionListManager.Instance.Send(asiSMessageWFASelectionListData);
        }

        /// <summary>
        /// Helper method to validate the date
        /// </summary>
        /// <returns>The date as yyyy-MM-dd, or the ignore template if the date is invalid.</returns>
        private string ValidateDate()
        {
            DateTime dateTime;

            // get the current culture information
            CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;

            // set the DateTimeBehavior to "none"
            DateTimeStyles dateTimeStyle = DateTimeStyles.None;

            // get the short date format from the current culture
            string format = cultureInfo.DateTimeFormat.ShortDatePattern;

            // try to convert the the given date using the short date format contained in the
            // current culture culture (e.g. DE = dd/MM/yyyy)
            bool bsucceeded = DateTime.TryParseExact(
                this.VisibleDate,
                format,
                cultureInfo,
                dateTimeStyle,
                out dateTime);

            // Date convert failure
            if (!bsucceeded)
            {
                // The user input will be ignored due to an invalid format
                if (string.IsNullOrEmpty(this.DateError))
                {
                    // Setting DateError raises PropertyChanged, which restarts the send timer and
                    // so leads to another ValidateDate call. The message is written only while it
                    // is empty and cleared only while it is set. That lets the chain stop after
                    // one extra send instead of scheduling sends without end. A DateError that is
                    // still null counts as set in the valid branch, so the first valid date also
                    // causes one extra send.
                    this.DateError = string.Format(
                        "{0} {1}",
                        SiCLanguageManager.TranslateString("IDS_INVALID_DATE", ""),
                        cultureInfo.DateTimeFormat.ShortDatePattern);
                }

                return SiSStringTemplates.GetIgnore();
            }

            // valid date
            if (this.DateError != string.Empty)
            {
                // reset the error string if the error is still displayed
                this.DateError = string.Empty;
            }

            // Written as year, month and day with hyphens whatever the culture's pattern. A
            // pattern of dd.MM.yyyy reads the day first and is written with the year first.
            // Because the parse is exact, that pattern also rejects a one-digit day without a
            // leading zero.
            return dateTime.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Updates the properties used for this view model
        /// </summary>
        /// <param name="fileName">Filename displayed as title</param>
        /// <param name="index">Order number in the list as string</param>
        /// <param name="dentist">Dentist displayed into the text box</param>
        /// <param name="date">Date displayed into the text box</param>
        /// <param name="technician">Technician displayed into the text box</param>
        /// <param name="orderNumber">Order number displayed into the text box</param>
        /// <param name="patient">Patient displayed into the text box</param>
        /// <param name="guidPreviewImage">GUID preview image string</param>
        /// <param name="machineType">Collection of machine type</param>
        /// <param name="machineSelectionActive">Machine selection active flag</param>
        /// <param name="restorationType">Collection of restoration type</param>
        /// <param name="restorationSelectionActive">Restoration selection active flag</param>
        /// <param name="manufacturer">Collection of manufacturer</param>
        /// <param name="material">Collection of material</param>
        /// <param name="processing">Collection of processing mode</param>
        /// <param name="materialSelectionSequenceActive">Material selection active flag</param>
        /// <param name="bValidDate">True set date are allowed</param>
        public void UpdatePresenter(
            string fileName,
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
            // Setters below still raise PropertyChanged for bindings; the flag only keeps the own
            // handler from sending.
            _update = true;
            this.FileName = fileName;
            this.Index = index;
            this.Dentist = dentist;
            this.Technician = technician;
            this.Ordernumber = orderNumber;
            this.Patient = patient;
            // Kept only to be returned unchanged in TimerEnd; the preview image is built from it
            // below.
            _guidPreviewImage = guidPreviewImage;

            // Resets the indexes on the fields directly, bypassing the setters, so the index
            // setters called below start from -1. From -1 they never clear a flag in the new data
            // through a stale index, which could also be out of range. They are also never refused
            // by the rule in SetSelectionIndex that a set selection can't go back to -1. The
            // isSelected flags on the previous data items are left as they were.
            _selectedCompanyIndex = _selectedMachineTypeIndex = _selectedMaterialIndex = _selectedProcessingModeIndex = _selectedRestorationTypeIndex = -1;

            // A null date, or bValidDate false, keeps the previous Date.
            if (bValidDate && date != null)
            {
                // ignore date if a invalid date set
                this.Date = date;
                this.VisibleDate = null;
            }
        
            // The machine type has to be translated here, because the data values are mutiple scripts
            _machineTypeData = machineType;
            // SetMachineType narrows _machineTypeData to the displayed items before the index
            // setter inside writes isSelected into it.
            this.SetMachineType(machineType);
            
            // The preview image
            this.PreviewImageSource = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(guidPreviewImage);
            
            // bool check
            if (machineSelectionActive.HasValue)
            {
                // A null flag keeps the previous value.
                this.MachineSelectionActive = machineSelectionActive.Value;
            }

            // The restoration type has to be translated here, because the data values are mutiple scripts
            _restorationTypeData = restorationType;
            // _restorationTypeData is narrowed inside the call the same way as the machine data.
            this.SetRestorationType(restorationType);
            
            // SiSBlockCompanyInfo data to string collection
            int currenSelectionyIndex = -1;
            List<string> companyData = new List<string>();
            List<SiSBlockCompanyInfo> shownCompanyData = new List<SiSBlockCompanyInfo>();
            _companyData = manufacturer;
            foreach (SiSBlockCompanyInfo item in manufacturer)
            {
                // Companies with an empty name are left out; the selected index refers to the
                // filtered list.
                if (!string.IsNullOrEmpty(item.m_Name))
                {
                    companyData.Add(item.m_Name);
                    shownCompanyData.Add(item);
                    if (item.isSelected.HasValue && item.isSelected.Value)
                    {
                        currenSelectionyIndex = companyData.IndexOf(item.m_Name);
                    }
                }
            }

            if (currenSelectionyIndex == -1)
            {
                this.Company = new List<string>();
            }

            this.Company = companyData;
            _companyData = shownCompanyData;
            // Must run before _materialData and _processingModeData are replaced below. When this
            // sets a selection, the setter clears the material and processing lists in place, so
            // at this point it empties the lists from the previous call. Moved after the
            // replacement, it would wipe the new data.
            this.SelectedCompanyIndex = currenSelectionyIndex;

            // SiSMaterial data to string collection
            currenSelectionyIndex = -1;
            List<string> materialData = new List<string>();
            List<SiSMaterial> shownMaterialData = new List<SiSMaterial>();
            _materialData = material;
            foreach (SiSMaterial item in material)
            {
                // Materials with an empty name are left out; the selected index refers to the
                // filtered list.
                if (!string.IsNullOrEmpty(item.m_MaterialName))
                {
                    materialData.Add(item.m_MaterialName);
                    shownMaterialData.Add(item);
                    if (item.isSelected.HasValue && item.isSelected.Value)
                    {
                        currenSelectionyIndex = materialData.IndexOf(item.m_MaterialName);
                    }
                }
            }

            if (currenSelectionyIndex == -1)
            {
                this.Material = new List<string>();
            }

            this.Material = materialData;
            _materialData = shownMaterialData;
            // Same ordering rule as for the company: setting a material clears the processing
            // lists in place, so this must run before _processingModeData is replaced.
            this.SelectedMaterialIndex = currenSelectionyIndex;

            // SiSMaterialProcessing data to string collection
            currenSelectionyIndex = -1;
            List<string> processingData = new List<string>();
            List<SiSMaterialProcessing> shownProcessingData = new List<SiSMaterialProcessing>();
            _processingModeData = processing;
            foreach (SiSMaterialProcessing item in processing)
            {
                VelleVan.Consts.EProcessingMode processingMode = item.eProcessingMode;
                // The label comes from the key "IDS_" followed by the enum member name. An empty
                // translation drops the entry from the display list.
                string processingTranslated = SiCLanguageManager.TranslateString("IDS_" + processingMode.ToString(), "");
                if (!string.IsNullOrEmpty(processingTranslated))
                {
                    processingData.Add(processingTranslated);
                    shownProcessingData.Add(item);
                    if (item.isSelected.HasValue && item.isSelected.Value)
                    {
                        currenSelectionyIndex = processingData.IndexOf(processingTranslated);
                    }
                }
            }

            if (currenSelectionyIndex == -1)
            {
                this.ProcessingMode = new List<string>();
            }

            this.ProcessingMode = processingData;
            _processingModeData = shownProcessingData;
            this.SelectedProcessingModeIndex = currenSelectionyIndex;

            // bool check
            if (restorationSelectionActive.HasValue)
            {
                // A null flag keeps the previous value.
                this.RestorationSelectionActive = restorationSelectionActive.Value;
            }     
        
            // bool check
            if (materialSelectionSequenceActive.HasValue)
            {
                // Set last so that the notifications for the three derived flags see the final
                // indexes. A null flag raises nothing and keeps the previous value.
                this.MaterialSelectionSequenceActive = materialSelectionSequenceActive.Value;
            }

            _update = false;
        }

        /// <summary>
        /// Called in the dispose phase of page or by parent view unloaded event.
        /// </summary>
        /// <param name="e">Event args</param>
        protected virtual void OnUnloaded(RoutedEventArgs e)
        {
            if (_timerSendData != null)
            {
                // A later property change creates a new timer through TimerSendData.
                _timerSendData.Stop();
                _timerSendData = null;
            }
        }

        /// <summary>
        /// Invoked when the property of the bound object changed.
        /// </summary>
        /// <param name="sender">Not used param</param>
        /// <param name="e">Not used param</param>
        private void SiCStackInfoPresenter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // While _update is set nothing is sent, so UpdatePresenter never echoes its input back
            // to the controller.
            if (!_update)
            {
                if (e.PropertyName.Equals("SelectedMachineTypeIndex") ||
                    e.PropertyName.Equals("SelectedRestorationTypeIndex") ||
                    e.PropertyName.Equals("SelectedCompanyIndex") ||
                    e.PropertyName.Equals("SelectedMaterialIndex") ||
                    e.PropertyName.Equals("SelectedProcessingModeIndex"))
                {
                    // Selection index changes are sent at once on the calling thread. Every other
                    // property change, including DateError, VisibleDate, the lists and
                    // PreviewImageSource, goes through the 350 ms debounce.
                    TimerEnd();
                }
                else
                {
                    TimerSendData();
                }
            }
        }

        /// <summary>
        /// Gets or sets Event interface method
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Event interface method
        /// </summary>
        /// <param name="args">Event argument</param>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Copied to a local so an unsubscribe between the null check and the call can't leave
            // a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
