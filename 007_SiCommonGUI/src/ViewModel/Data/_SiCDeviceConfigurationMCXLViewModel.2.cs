using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
    /// <summary>
    /// Base for the MCXL device configuration view model. Each setter raises a change notice only
    /// when the value differs, so repeated updates with the same data cause no redraws.
    /// </summary>
    public abstract class _SiCDeviceConfigurationMCXLViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSDeviceConfigurationMCXL>
    {
        #region Properties

        public virtual string Description
        {
            get => _description;
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual bool IsIpSettingsAutomatically
        {
            get => _isIpSettingsAutomatically;
            set
            {
                if (_isIpSettingsAutomatically != value)
                {
                    _isIpSettingsAutomatically = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual string IpAdress
        {
            get => _ipAdress;
            set
            {
                if (_ipAdress != value)
                {
                    _ipAdress = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual string SubnetMask
        {
            get => _subnetMask;
            set
            {
                if (_subnetMask != value)
                {
                    _subnetMask = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual string DefaultGateway
        {
            get => _defaultGateway;
            set
            {
                if (_defaultGateway != value)
                {
                    _defaultGateway = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual uint Port
        {
            get => _port;
            set
            {
                if (_port != value)
                {
                    _port = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Item-info properties compare by reference, so a new object with equal content still
        /// raises a change notice and replaces the stored one.
        /// </summary>
        public virtual SiSItemInfoBase IsManualBlockFixation
        {
            get => _isManualBlockFixation;
            set
            {
                if (!ReferenceEquals(_isManualBlockFixation, value))
                {
                    _isManualBlockFixation = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Created once with the instance and never replaced from outside, so bindings to it stay
        /// valid across updates; OnUpdate feeds it the same item as the matching property.
        /// </summary>
        public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsManualBlockFixationVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();

        public virtual SiSItemInfoBase IsTwoBursets
        {
            get => _isTwoBursets;
            set
            {
                if (!ReferenceEquals(_isTwoBursets, value))
                {
                    _isTwoBursets = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsTwoBursetsVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();

        public virtual SiSItemInfoBase IsBurSet1Enabled
        {
            get => _isBurSet1Enabled;
            set
            {
                if (!ReferenceEquals(_isBurSet1Enabled, value))
                {
                    _isBurSet1Enabled = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsBurSet1EnabledVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();

        public virtual SiSItemInfoBase IsBurSet2Enabled
        {
            get => _isBurSet2Enabled;
            set
            {
                if (!ReferenceEquals(_isBurSet2Enabled, value))
                {
                    _isBurSet2Enabled = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsBurSet2EnabledVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();

        public virtual SiSItemInfoBase IsScanner
        {
            get => _isScanner;
            set
            {
                if (!ReferenceEquals(_isScanner, value))
                {
                    _isScanner = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsScannerVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();

        public virtual SiSItemInfoBase IsBarCodeReader
        {
            get => _isBarCodeReader;
            set
            {
                if (!ReferenceEquals(_isBarCodeReader, value))
                {
                    _isBarCodeReader = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsBarCodeReaderVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();

        public virtual SiSItemInfoBase IsLargeWaterTank
        {
            get => _isLargeWaterTank;
            set
            {
                if (!ReferenceEquals(_isLargeWaterTank, value))
                {
                    _isLargeWaterTank = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsLargeWaterTankVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();

        public virtual SiSItemInfoBase IsCleaningProcessDry
        {
            get => _isCleaningProcessDry;
            set
            {
                if (!ReferenceEquals(_isCleaningProcessDry, value))
                {
                    _isCleaningProcessDry = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsCleaningProcessDryVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();

        public virtual SiSItemInfoBase IsCleaningProcessWet
        {
            get => _isCleaningProcessWet;
            set
            {
                if (!ReferenceEquals(_isCleaningProcessWet, value))
                {
                    _isCleaningProcessWet = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsCleaningProcessWetVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();

        /// <summary>
        /// Unknown is never written here by OnUpdate, so once set this keeps the last known type.
        /// </summary>
        public virtual SiEDeviceType MCXLType
        {
            get => _mCXLType;
            set
            {
                if (_mCXLType != value)
                {
                    _mCXLType = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual string SerialNumber
        {
            get => _serialNumber;
            set
            {
                if (_serialNumber != value)
                {
                    _serialNumber = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual SiEDeviceStatusIcon StatusIcon
        {
            get => _statusIcon;
            set
            {
                if (_statusIcon != value)
                {
                    _statusIcon = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual SiEDeviceStatus DeviceStatus
        {
            get => _deviceStatus;
            set
            {
                if (_deviceStatus != value)
                {
                    _deviceStatus = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual string InfoText
        {
            get => _infoText;
            set
            {
                if (_infoText != value)
                {
                    _infoText = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual SiEExtractionUnits ExtractionUnit
        {
            get => _extractionUnit;
            set
            {
                if (_extractionUnit != value)
                {
                    _extractionUnit = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual SiEMillSpindleType SpindleType
        {
            get => _spindleType;
            set
            {
                if (_spindleType != value)
                {
                    _spindleType = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual bool IsAdvancedOptionsVisible
        {
            get => _isAdvancedOptionsVisible;
            set
            {
                if (_isAdvancedOptionsVisible != value)
                {
                    _isAdvancedOptionsVisible = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual SiSItemInfoBase IsSpindleTouch
        {
            get => _isSpindleTouch;
            set
            {
                if (!ReferenceEquals(_isSpindleTouch, value))
                {
                    _isSpindleTouch = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsSpindleTouchVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();

        public virtual bool IsFirmwareDownload
        {
            get => _isFirmwareDownload;
            set
            {
                if (_isFirmwareDownload != value)
                {
                    _isFirmwareDownload = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual SiEMCXLAction MCXLAction
        {
            get => _mCXLAction;
            set
            {
                if (_mCXLAction != value)
                {
                    _mCXLAction = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual bool IsIPStackEnabled
        {
            get => _isIPStackEnabled;
            set
            {
                if (_isIPStackEnabled != value)
                {
                    _isIPStackEnabled = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual SiEDeviceFamily DeviceFamily
        {
            get => _deviceFamily;
            set
            {
                if (_deviceFamily != value)
                {
                    _deviceFamily = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual bool IsSpindleRunTimeVisible
        {
            get => _isSpindleRunTimeVisible;
            set
            {
                if (_isSpindleRunTimeVisible != value)
                {
                    _isSpindleRunTimeVisible = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual uint SpindleRunTime
        {
            get => _spindleRunTime;
            set
            {
                if (_spindleRunTime != value)
                {
                    _spindleRunTime = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual bool IsDescriptionEnabled
        {
            get => _isDescriptionEnabled;
            set
            {
                if (_isDescriptionEnabled != value)
                {
                    _isDescriptionEnabled = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Hook for derived classes; it is empty here, and concrete subclasses call it from their
        /// constructor.
        /// </summary>
        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// Set properties based on received data.
        /// </summary>
        protected override void OnUpdate(SiSDeviceConfigurationMCXL updateInfo)
        {
            // An empty string is not skipped by the null check, so it clears the value unless
            // IsIgnore rejects it.
            if (updateInfo.m_sDescription != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDescription))
            {
                Description = updateInfo.m_sDescription;
            }

            if (updateInfo.m_isIpSettingsAutomatically != null)
            {
                IsIpSettingsAutomatically = updateInfo.m_isIpSettingsAutomatically.Value;
            }

            if (updateInfo.m_sIpAdress != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sIpAdress))
            {
                IpAdress = updateInfo.m_sIpAdress;
            }

            if (updateInfo.m_sSubnetMask != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sSubnetMask))
            {
                SubnetMask = updateInfo.m_sSubnetMask;
            }

            if (updateInfo.m_sDefaultGateway != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDefaultGateway))
            {
                DefaultGateway = updateInfo.m_sDefaultGateway;
            }

            // Port has no skip rule, so an update that leaves it at 0 resets it to 0.
            Port = updateInfo.m_uiPort;

            // Items are copied even when null, and the companion view model receives the same
            // item. Both must stay in step, so change them together.
            IsManualBlockFixation = updateInfo.m_isManualBlockFixation;
            IsManualBlockFixationVM.Update(updateInfo.m_isManualBlockFixation, true);
            IsTwoBursets = updateInfo.m_isTwoBursets;
            IsTwoBursetsVM.Update(updateInfo.m_isTwoBursets, true);
            IsBurSet1Enabled = updateInfo.m_isBurSet1Enabled;
            IsBurSet1EnabledVM.Update(updateInfo.m_isBurSet1Enabled, true);
            IsBurSet2Enabled = updateInfo.m_isBurSet2Enabled;
            IsBurSet2EnabledVM.Update(updateInfo.m_isBurSet2Enabled, true);
            IsScanner = updateInfo.m_isScanner;
            IsScannerVM.Update(updateInfo.m_isScanner, true);
            IsBarCodeReader = updateInfo.m_isBarCodeReader;
            IsBarCodeReaderVM.Update(updateInfo.m_isBarCodeReader, true);
            IsLargeWaterTank = updateInfo.m_isLargeWaterTank;
            IsLargeWaterTankVM.Update(updateInfo.m_isLargeWaterTank, true);
            IsCleaningProcessDry = updateInfo.m_isCleaningProcessDry;
            IsCleaningProcessDryVM.Update(updateInfo.m_isCleaningProcessDry, true);
            IsCleaningProcessWet = updateInfo.m_isCleaningProcessWet;
            IsCleaningProcessWetVM.Update(updateInfo.m_isCleaningProcessWet, true);

            if (updateInfo.m_eMCXLType != SiEDeviceType.Unknown)
            {
                MCXLType = updateInfo.m_eMCXLType;
            }

            if (updateInfo.m_sSerialNumber != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sSerialNumber))
            {
                SerialNumber = updateInfo.m_sSerialNumber;
            }

            if (updateInfo.m_eStatusIcon != SiEDeviceStatusIcon.Unknown)
            {
                StatusIcon = updateInfo.m_eStatusIcon;
            }

            if (updateInfo.m_eDeviceStatus != SiEDeviceStatus.Unknown)
            {
                DeviceStatus = updateInfo.m_eDeviceStatus;
            }

            if (updateInfo.m_sInfoText != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sInfoText))
            {
                InfoText = updateInfo.m_sInfoText;
            }

            // These enums are copied as they arrive, with no Unknown filter, unlike the type,
            // icon, status and family fields.
            ExtractionUnit = updateInfo.m_eExtractionUnit;
            SpindleType = updateInfo.m_eSpindleType;

            if (updateInfo.m_isAdvancedOptionsVisible != null)
            {
                IsAdvancedOptionsVisible = updateInfo.m_isAdvancedOptionsVisible.Value;
            }

            IsSpindleTouch = updateInfo.m_isSpindleTouch;
            IsSpindleTouchVM.Update(updateInfo.m_isSpindleTouch, true);

            if (updateInfo.m_isFirmwareDownload != null)
            {
                IsFirmwareDownload = updateInfo.m_isFirmwareDownload.Value;
            }

            MCXLAction = updateInfo.m_eMCXLAction;
            IsIPStackEnabled = updateInfo.m_isIPStackEnabled;

            if (updateInfo.m_eDeviceFamily != SiEDeviceFamily.Unknown)
            {
                DeviceFamily = updateInfo.m_eDeviceFamily;
            }

            IsSpindleRunTimeVisible = updateInfo.m_isSpindleRunTimeVisible;
            SpindleRunTime = updateInfo.m_uiSpindleRunTime;
            IsDescriptionEnabled = updateInfo.m_isDescriptionEnabled;

            // Called after all properties are set, so base-class handling sees the new values.
            base.OnUpdate(updateInfo);
        }

        #endregion


        #region Fields

        private string _description;
        private bool _isIpSettingsAutomatically;
        private string _ipAdress;
        private string _subnetMask;
        private string _defaultGateway;
        private uint _port;
        private SiSItemInfoBase _isManualBlockFixation;
        private SiSItemInfoBase _isTwoBursets;
        private SiSItemInfoBase _isBurSet1Enabled;
        private SiSItemInfoBase _isBurSet2Enabled;
        private SiSItemInfoBase _isScanner;
        private SiSItemInfoBase _isBarCodeReader;
        private SiSItemInfoBase _isLargeWaterTank;
        private SiSItemInfoBase _isCleaningProcessDry;
        private SiSItemInfoBase _isCleaningProcessWet;
        private SiEDeviceType _mCXLType;
        private string _serialNumber;
        private SiEDeviceStatusIcon _statusIcon;
        private SiEDeviceStatus _deviceStatus;
        private string _infoText;
        private SiEExtractionUnits _extractionUnit;
        private SiEMillSpindleType _spindleType;
        private bool _isAdvancedOptionsVisible;
        private SiSItemInfoBase _isSpindleTouch;
        private bool _isFirmwareDownload;
        private SiEMCXLAction _mCXLAction;
        private bool _isIPStackEnabled;
        private SiEDeviceFamily _deviceFamily;
        private bool _isSpindleRunTimeVisible;
        private uint _spindleRunTime;
        private bool _isDescriptionEnabled;

        #endregion
    }
}
