/*
 * Holds the bindable state of one configuration record for the UI and merges incoming
 * SiSDeviceConfigurationMCXL records into it. Each property keeps a private backing field and
 * calls OnPropertyChanged only when its value actually changes. OnUpdate is the single path from
 * incoming data to these properties. It skips strings that are null or marked ignore, enums equal
 * to Ignore and nullable flags without a value, and it overwrites everything else on every call.
 * Item info values are stored twice: once as a raw property and once through the matching VM
 * wrapper, which is created once and then only updated.
 */
using System.ComponentModel;
using System.Windows;

using VelleVan.Consts;

using SiCommonGUI.Utilities;
using SiCommonGUI.Components;
using SiCommonGUI.Utilities.Data;

namespace SiCommonGUI.ViewModel.Data {
   public abstract partial class _SiCDeviceConfigurationMCXLViewModel : SiCGeneratedDataViewModelsListBase<SiSDeviceConfigurationMCXL> {
      /// <summary>
      /// Backing fields: OnUpdate writes them only through the property setters, so every change
      /// that reaches a field also raises a change notification. Default values (null strings, zero
      /// numbers, false, zero-valued enums) stand until an update supplies something else.
      /// </summary>
      private string _serialNumber;
      private string _description;
      private bool _isDescriptionEnabled;
      private SiEDeviceType _mCXLType;
      private SiEDeviceStatusIcon _statusIcon;
      private SiEDeviceStatus _deviceStatus;
      private string _infoText;
      private SiEDeviceFamily _deviceFamily;
      private bool _isSpindleRunTimeVisible;
      private uint _spindleRunTime;
      private SiEMillSpindleType _spindleType;
      private bool _isIpSettingsAutomatically;
      private string _ipAdress;
      private string _subnetMask;
      private string _defaultGateway;
      private uint _port;
      private bool _isIPStackEnabled;
      private bool _isExtractionUnitOptionsVisible;
      private SiEExtractionUnits _extractionUnit;
      /// <summary>
      /// Despite their Is prefixes, these fields each hold a SiSItemInfoBase value, and each has a
      /// wrapper of the same name plus VM below that OnUpdate feeds with the same value.
      /// </summary>
      private SiSItemInfoBase _isManualBlockFixation;
      private SiSItemInfoBase _isTwoBursets;
      private SiSItemInfoBase _isBurSet1Enabled;
      private SiSItemInfoBase _isBurSet2Enabled;
      private SiSItemInfoBase _isScanner;
      private SiSItemInfoBase _isBarCodeReader;
      private SiSItemInfoBase _isLargeWaterTank;
      private SiSItemInfoBase _isCleaningProcessDry;
      private SiSItemInfoBase _isCleaningProcessWet;
      private SiSItemInfoBase _isExtractionUnitConnected;
      private SiSItemInfoBase _isSpindleTouch;
      private bool _isFirmwareDownload;
      private SiEMCXLAction _mCXLAction;

      /// <summary>
      /// Every property in this class follows this pattern: compare with the stored value, store
      /// it, then call OnPropertyChanged with the property's name. An equal value returns early
      /// without any notification, so repeated identical updates leave bindings quiet.
      /// </summary>
      public virtual string SerialNumber {
         get { return _serialNumber; }
         set {
            // For strings, != compares text, not instances, so a new string with the same
            // characters, such as a second copy of the same serial number, counts as unchanged.
            if(_serialNumber != value) {
               _serialNumber = value;
               OnPropertyChanged(nameof(SerialNumber));
            }
         }
      }

      public virtual string Description {
         get { return _description; }
         set {
            if(_description != value) {
               _description = value;
               OnPropertyChanged(nameof(Description));
            }
         }
      }

      /// <summary>
      /// OnUpdate sets this on every call from the incoming flag, so a record with the flag false
      /// disables the description even when its text was skipped.
      /// </summary>
      public virtual bool IsDescriptionEnabled {
         get { return _isDescriptionEnabled; }
         set {
            if(_isDescriptionEnabled != value) {
               _isDescriptionEnabled = value;
               OnPropertyChanged(nameof(IsDescriptionEnabled));
            }
         }
      }

      /// <summary>
      /// The setter accepts any value, including Ignore; only OnUpdate filters Ignore out, so a
      /// direct assignment of Ignore is stored as is.
      /// </summary>
      public virtual SiEDeviceStatusIcon StatusIcon {
         get { return _statusIcon; }
         set {
            if(_statusIcon != value) {
               _statusIcon = value;
               OnPropertyChanged(nameof(StatusIcon));
            }
         }
      }

      public virtual SiEDeviceStatus DeviceStatus {
         get { return _deviceStatus; }
         set {
            if(_deviceStatus != value) {
               _deviceStatus = value;
               OnPropertyChanged(nameof(DeviceStatus));
            }
         }
      }

      public virtual string InfoText {
         get { return _infoText; }
         set {
            if(_infoText != value) {
               _infoText = value;
               OnPropertyChanged(nameof(InfoText));
            }
         }
      }

      /// <summary>
      /// As with StatusIcon and DeviceStatus, OnUpdate leaves this unchanged when the incoming
      /// family is Ignore.
      /// </summary>
      public virtual SiEDeviceFamily DeviceFamily {
         get { return _deviceFamily; }
         set {
            if(_deviceFamily != value) {
               _deviceFamily = value;
               OnPropertyChanged(nameof(DeviceFamily));
            }
         }
      }

      /// <summary>
      /// This is a visibility flag only; SpindleRunTime is still overwritten on each update whether
      /// this is true or false.
      /// </summary>
      public virtual bool IsSpindleRunTimeVisible {
         get { return _isSpindleRunTimeVisible; }
         set {
            if(_isSpindleRunTimeVisible != value) {
               _isSpindleRunTimeVisible = value;
               OnPropertyChanged(nameof(IsSpindleRunTimeVisible));
            }
         }
      }

      /// <summary>
      /// OnUpdate copies this unconditionally, so an incoming record whose run time is 0 resets a
      /// shown value, for example 1200 becomes 0.
      /// </summary>
      public virtual uint SpindleRunTime {
         get { return _spindleRunTime; }
         set {
            if(_spindleRunTime != value) {
               _spindleRunTime = value;
               OnPropertyChanged(nameof(SpindleRunTime));
            }
         }
      }

      public virtual SiEMillSpindleType SpindleType {
         get { return _spindleType; }
         set {
            if(_spindleType != value) {
               _spindleType = value;
               OnPropertyChanged(nameof(SpindleType));
            }
         }
      }

      /// <summary>
      /// This is stored as a plain bool although the incoming value is nullable. An update carrying
      /// null keeps the last known setting, and before any non-null update the property reads
      /// false.
      /// </summary>
      public virtual bool IsIpSettingsAutomatically {
         get { return _isIpSettingsAutomatically; }
         set {
            if(_isIpSettingsAutomatically != value) {
               _isIpSettingsAutomatically = value;
               OnPropertyChanged(nameof(IsIpSettingsAutomatically));
            }
         }
      }

      /// <summary>
      /// IpAdress, SubnetMask and DefaultGateway are kept as text; no address format is checked
      /// here, and only the null and ignore filters in OnUpdate apply.
      /// </summary>
      public virtual string IpAdress {
         get { return _ipAdress; }
         set {
            if(_ipAdress != value) {
               _ipAdress = value;
               OnPropertyChanged(nameof(IpAdress));
            }
         }
      }

      public virtual string SubnetMask {
         get { return _subnetMask; }
         set {
            if(_subnetMask != value) {
               _subnetMask = value;
               OnPropertyChanged(nameof(SubnetMask));
            }
         }
      }

      public virtual string DefaultGateway {
         get { return _defaultGateway; }
         set {
            if(_defaultGateway != value) {
               _defaultGateway = value;
               OnPropertyChanged(nameof(DefaultGateway));
            }
         }
      }

      /// <summary>
      /// Unlike the address strings, Port has no skip rule, so a record with port 0 replaces, say,
      /// 8080 with 0 while leaving IpAdress untouched.
      /// </summary>
      public virtual uint Port {
         get { return _port; }
         set {
            if(_port != value) {
               _port = value;
               OnPropertyChanged(nameof(Port));
            }
         }
      }

      /// <summary>
      /// Every update overwrites this from its own incoming flag, independent of
      /// IsIpSettingsAutomatically.
      /// </summary>
      public virtual bool IsIPStackEnabled {
         get { return _isIPStackEnabled; }
         set {
            if(_isIPStackEnabled != value) {
               _isIPStackEnabled = value;
               OnPropertyChanged(nameof(IsIPStackEnabled));
            }
         }
      }

      public virtual bool IsExtractionUnitOptionsVisible {
         get { return _isExtractionUnitOptionsVisible; }
         set {
            if(_isExtractionUnitOptionsVisible != value) {
               _isExtractionUnitOptionsVisible = value;
               OnPropertyChanged(nameof(IsExtractionUnitOptionsVisible));
            }
         }
      }

      /// <summary>
      /// OnUpdate always copies this, even when IsExtractionUnitOptionsVisible is false.
      /// </summary>
      public virtual SiEExtractionUnits ExtractionUnit {
         get { return _extractionUnit; }
         set {
            if(_extractionUnit != value) {
               _extractionUnit = value;
               OnPropertyChanged(nameof(ExtractionUnit));
            }
         }
      }

      /// <summary>
      /// OnUpdate replaces this on every call with the incoming value, and the matching
      /// IsManualBlockFixationVM wrapper receives the same value in the same step.
      /// </summary>
      public virtual SiSItemInfoBase IsManualBlockFixation {
         get { return _isManualBlockFixation; }
         set {
            if(_isManualBlockFixation != value) {
               _isManualBlockFixation = value;
               OnPropertyChanged(nameof(IsManualBlockFixation));
            }
         }
      }

      public virtual SiSItemInfoBase IsTwoBursets {
         get { return _isTwoBursets; }
         set {
            if(_isTwoBursets != value) {
               _isTwoBursets = value;
               OnPropertyChanged(nameof(IsTwoBursets));
            }
         }
      }

      public virtual SiSItemInfoBase IsBurSet1Enabled {
         get { return _isBurSet1Enabled; }
         set {
            if(_isBurSet1Enabled != value) {
               _isBurSet1Enabled = value;
               OnPropertyChanged(nameof(IsBurSet1Enabled));
            }
         }
      }

      public virtual SiSItemInfoBase IsBurSet2Enabled {
         get { return _isBurSet2Enabled; }
         set {
            if(_isBurSet2Enabled != value) {
               _isBurSet2Enabled = value;
               OnPropertyChanged(nameof(IsBurSet2Enabled));
            }
         }
      }

      public virtual SiSItemInfoBase IsScanner {
         get { return _isScanner; }
         set {
            if(_isScanner != value) {
               _isScanner = value;
               OnPropertyChanged(nameof(IsScanner));
            }
         }
      }

      public virtual SiSItemInfoBase IsBarCodeReader {
         get { return _isBarCodeReader; }
         set {
            if(_isBarCodeReader != value) {
               _isBarCodeReader = value;
               OnPropertyChanged(nameof(IsBarCodeReader));
            }
         }
      }

      public virtual SiSItemInfoBase IsLargeWaterTank {
         get { return _isLargeWaterTank; }
         set {
            if(_isLargeWaterTank != value) {
               _isLargeWaterTank = value;
               OnPropertyChanged(nameof(IsLargeWaterTank));
            }
         }
      }

      public virtual SiSItemInfoBase IsCleaningProcessDry {
         get { return _isCleaningProcessDry; }
         set {
            if(_isCleaningProcessDry != value) {
               _isCleaningProcessDry = value;
               OnPropertyChanged(nameof(IsCleaningProcessDry));
            }
         }
      }

      public virtual SiSItemInfoBase IsCleaningProcessWet {
         get { return _isCleaningProcessWet; }
         set {
            if(_isCleaningProcessWet != value) {
               _isCleaningProcessWet = value;
               OnPropertyChanged(nameof(IsCleaningProcessWet));
            }
         }
      }

      public virtual SiSItemInfoBase IsExtractionUnitConnected {
         get { return _isExtractionUnitConnected; }
         set {
            if(_isExtractionUnitConnected != value) {
               _isExtractionUnitConnected = value;
               OnPropertyChanged(nameof(IsExtractionUnitConnected));
            }
         }
      }

      public virtual SiSItemInfoBase IsSpindleTouch {
         get { return _isSpindleTouch; }
         set {
            if(_isSpindleTouch != value) {
               _isSpindleTouch = value;
               OnPropertyChanged(nameof(IsSpindleTouch));
            }
         }
      }

      /// <summary>
      /// As with IsIpSettingsAutomatically, only a non-null incoming value changes this; it reads
      /// false until then.
      /// </summary>
      public virtual bool IsFirmwareDownload {
         get { return _isFirmwareDownload; }
         set {
            if(_isFirmwareDownload != value) {
               _isFirmwareDownload = value;
               OnPropertyChanged(nameof(IsFirmwareDownload));
            }
         }
      }

      /// <summary>
      /// OnUpdate always copies this from the incoming record, with no Ignore filter, so each
      /// update sets the action anew.
      /// </summary>
      public virtual SiEMCXLAction MCXLAction {
         get { return _mCXLAction; }
         set {
            if(_mCXLAction != value) {
               _mCXLAction = value;
               OnPropertyChanged(nameof(MCXLAction));
            }
         }
      }


      /// <summary>
      /// These wrappers are created once with the instance and cannot be replaced from outside, so
      /// the object bound in the view stays the same and is refreshed only through Update in
      /// OnUpdate.
      /// </summary>
      public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsManualBlockFixationVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
      public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsTwoBursetsVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
      public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsBurSet1EnabledVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
      public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsBurSet2EnabledVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
      public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsScannerVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
      public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsBarCodeReaderVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
      public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsLargeWaterTankVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
      public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsCleaningProcessDryVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
      public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsCleaningProcessWetVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
      public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsExtractionUnitConnectedVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
      public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> IsSpindleTouchVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();

      /// <summary>
      /// Empty hook for subclasses to override. Derived constructors, as in the concrete classes of
      /// this set, call it after the base constructor and these wrapper initializers have run.
      /// </summary>
      protected virtual void Initialize() {}

      /// <summary>
      /// Merges one incoming record into this view model under three skip rules. Strings are
      /// skipped when null or when SiSStringTemplates.IsIgnore accepts them, enums when they equal
      /// their Ignore member, and nullable flags when they have no value; every other member is
      /// copied as is. Example: a record with m_sDescription null and m_uiPort 0 keeps the current
      /// Description but sets Port to 0.
      /// </summary>
      protected override void OnUpdate(
         SiSDeviceConfigurationMCXL updateInfo
      ){
         // The null test comes first, so && never passes null to IsIgnore; a non-null string can
         // still be dropped when IsIgnore reports it as the ignore marker.
         if(updateInfo.m_sSerialNumber != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sSerialNumber))
            SerialNumber = updateInfo.m_sSerialNumber;
         if(updateInfo.m_sDescription != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDescription))
            Description = updateInfo.m_sDescription;
         // This bool has no ignore form, so it is overwritten even when the description text above
         // was skipped.
         IsDescriptionEnabled = updateInfo.m_isDescriptionEnabled;
         // MCXLType follows the same Ignore rule as the other device enums.
         if(updateInfo.m_eMCXLType != SiEDeviceType.Ignore)
            MCXLType = updateInfo.m_eMCXLType;
         if(updateInfo.m_eStatusIcon != SiEDeviceStatusIcon.Ignore)
            StatusIcon = updateInfo.m_eStatusIcon;
         if(updateInfo.m_eDeviceStatus != SiEDeviceStatus.Ignore)
            DeviceStatus = updateInfo.m_eDeviceStatus;
         if(updateInfo.m_sInfoText != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sInfoText))
            InfoText = updateInfo.m_sInfoText;
         if(updateInfo.m_eDeviceFamily != SiEDeviceFamily.Ignore)
            DeviceFamily = updateInfo.m_eDeviceFamily;
         // These three have no skip rule; SpindleType is copied even though several other enums
         // here are filtered for Ignore.
         IsSpindleRunTimeVisible = updateInfo.m_isSpindleRunTimeVisible;
         SpindleRunTime = updateInfo.m_uiSpindleRunTime;
         SpindleType = updateInfo.m_eSpindleType;
         // Null leaves the last setting in place; .Value is read only after the null test, so it
         // cannot throw here.
         if(updateInfo.m_isIpSettingsAutomatically != null)
            IsIpSettingsAutomatically = updateInfo.m_isIpSettingsAutomatically.Value;
         if(updateInfo.m_sIpAdress != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sIpAdress))
            IpAdress = updateInfo.m_sIpAdress;
         if(updateInfo.m_sSubnetMask != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sSubnetMask))
            SubnetMask = updateInfo.m_sSubnetMask;
         if(updateInfo.m_sDefaultGateway != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDefaultGateway))
            DefaultGateway = updateInfo.m_sDefaultGateway;
         // From here to MCXLAction every member is copied without a filter, except
         // IsFirmwareDownload.
         Port = updateInfo.m_uiPort;
         IsIPStackEnabled = updateInfo.m_isIPStackEnabled;
         IsExtractionUnitOptionsVisible = updateInfo.m_isExtractionUnitOptionsVisible;
         ExtractionUnit = updateInfo.m_eExtractionUnit;
         // Each item info goes first to its raw property and then to its VM wrapper. Keeping each
         // pair together keeps both views of the value in step; dropping one line would leave them
         // disagreeing.
         IsManualBlockFixation = updateInfo.m_isManualBlockFixation;
         IsManualBlockFixationVM.Update(updateInfo.m_isManualBlockFixation);
         IsTwoBursets = updateInfo.m_isTwoBursets;
         IsTwoBursetsVM.Update(updateInfo.m_isTwoBursets);
         IsBurSet1Enabled = updateInfo.m_isBurSet1Enabled;
         IsBurSet1EnabledVM.Update(updateInfo.m_isBurSet1Enabled);
         IsBurSet2Enabled = updateInfo.m_isBurSet2Enabled;
         IsBurSet2EnabledVM.Update(updateInfo.m_isBurSet2Enabled);
         IsScanner = updateInfo.m_isScanner;
         IsScannerVM.Update(updateInfo.m_isScanner);
         IsBarCodeReader = updateInfo.m_isBarCodeReader;
         IsBarCodeReaderVM.Update(updateInfo.m_isBarCodeReader);
         IsLargeWaterTank = updateInfo.m_isLargeWaterTank;
         IsLargeWaterTankVM.Update(updateInfo.m_isLargeWaterTank);
         IsCleaningProcessDry = updateInfo.m_isCleaningProcessDry;
         IsCleaningProcessDryVM.Update(updateInfo.m_isCleaningProcessDry);
         IsCleaningProcessWet = updateInfo.m_isCleaningProcessWet;
         IsCleaningProcessWetVM.Update(updateInfo.m_isCleaningProcessWet);
         IsExtractionUnitConnected = updateInfo.m_isExtractionUnitConnected;
         IsExtractionUnitConnectedVM.Update(updateInfo.m_isExtractionUnitConnected);
         IsSpindleTouch = updateInfo.m_isSpindleTouch;
         IsSpindleTouchVM.Update(updateInfo.m_isSpindleTouch);
         // Same nullable rule as IsIpSettingsAutomatically.
         if(updateInfo.m_isFirmwareDownload != null)
            IsFirmwareDownload = updateInfo.m_isFirmwareDownload.Value;
         MCXLAction = updateInfo.m_eMCXLAction;
         // This runs after every member above is assigned, so whatever the base class does in
         // OnUpdate sees the merged values, and the change notifications above have already been
         // raised.
         base.OnUpdate(updateInfo);
      }

      /// <summary>
      /// The constructor is protected and empty: only subclasses can construct this abstract type,
      /// and the only setup work here is done by the wrapper initializers.
      /// </summary>
      protected _SiCDeviceConfigurationMCXLViewModel(){}

   }
}
