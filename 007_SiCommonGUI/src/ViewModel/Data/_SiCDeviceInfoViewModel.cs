/*
 * Holds the bindable state of one device info record and merges incoming SiSDeviceInfo records
 * into it through OnUpdate. Each property notifies through OnPropertyChanged only on a real
 * change. Strings that are null or marked ignore and enums equal to Ignore are skipped, while the
 * numeric members are always overwritten.
 */
using System.Windows;

using VelleVan.Consts;

using SiCommonGUI.Utilities;
using SiCommonGUI.Components;
using SiCommonGUI.Utilities.Data;

namespace SiCommonGUI.ViewModel.Data {
   public abstract class _SiCDeviceInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSDeviceInfo> {
      /// <summary>
      /// This serial is numeric, unlike the string serial in the configuration view model, and
      /// OnUpdate copies it with no skip rule.
      /// </summary>
      private uint _serialNumber;
      private string _name;
      private string _interface;
      private string _deviceIP;
      private SiEDeviceType _deviceType;
      private SiEDeviceStatusIcon _statusIcon;
      private SiEDeviceStatus _status;
      private string _infoText;
      private uint _axes;
      private uint _additionalAngles;
      private SiEDisabledDeviceToolTip _disabledToolTip;

      /// <summary>
      /// Every property in this class uses the same compare, store and notify pattern, so assigning
      /// the current value raises nothing.
      /// </summary>
      public virtual uint SerialNumber {
         get { return _serialNumber; }
         set {
            if(_serialNumber != value) {
               _serialNumber = value;
               OnPropertyChanged(nameof(SerialNumber));
            }
         }
      }

      public virtual string Name {
         get { return _name; }
         set {
            if(_name != value) {
               _name = value;
               OnPropertyChanged(nameof(Name));
            }
         }
      }

      public virtual string Interface {
         get { return _interface; }
         set {
            if(_interface != value) {
               _interface = value;
               OnPropertyChanged(nameof(Interface));
            }
         }
      }

      public virtual string DeviceIP {
         get { return _deviceIP; }
         set {
            if(_deviceIP != value) {
               _deviceIP = value;
               OnPropertyChanged(nameof(DeviceIP));
            }
         }
      }

      public virtual SiEDeviceType DeviceType {
         get { return _deviceType; }
         set {
            if(_deviceType != value) {
               _deviceType = value;
               OnPropertyChanged(nameof(DeviceType));
            }
         }
      }

      public virtual SiEDeviceStatusIcon StatusIcon {
         get { return _statusIcon; }
         set {
            if(_statusIcon != value) {
               _statusIcon = value;
               OnPropertyChanged(nameof(StatusIcon));
            }
         }
      }

      /// <summary>
      /// The property is named Status while the incoming member is eStatus; Ignore is filtered only
      /// in OnUpdate, not by this setter.
      /// </summary>
      public virtual SiEDeviceStatus Status {
         get { return _status; }
         set {
            if(_status != value) {
               _status = value;
               OnPropertyChanged(nameof(Status));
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
      /// OnUpdate overwrites Axes and AdditionalAngles on each call, so an incoming 0 replaces, for
      /// example, 5 axes with 0.
      /// </summary>
      public virtual uint Axes {
         get { return _axes; }
         set {
            if(_axes != value) {
               _axes = value;
               OnPropertyChanged(nameof(Axes));
            }
         }
      }

      public virtual uint AdditionalAngles {
         get { return _additionalAngles; }
         set {
            if(_additionalAngles != value) {
               _additionalAngles = value;
               OnPropertyChanged(nameof(AdditionalAngles));
            }
         }
      }

      public virtual SiEDisabledDeviceToolTip DisabledToolTip {
         get { return _disabledToolTip; }
         set {
            if(_disabledToolTip != value) {
               _disabledToolTip = value;
               OnPropertyChanged(nameof(DisabledToolTip));
            }
         }
      }


      /// <summary>
      /// Empty hook; SiCDeviceInfoViewModel calls it from its constructor, after the base
      /// constructor has run.
      /// </summary>
      protected virtual void Initialize() {}

      /// <summary>
      /// Merges one SiSDeviceInfo. SerialNumber, Axes and AdditionalAngles always take the incoming
      /// value. Name, Interface, DeviceIP and InfoText change only when non-null and not ignore,
      /// and DeviceType, StatusIcon and Status change only when not Ignore.
      /// </summary>
      protected override void OnUpdate(
         SiSDeviceInfo updateInfo
      ){
         SerialNumber = updateInfo.uiSerialNumber;
         // Null is tested before IsIgnore, so IsIgnore never receives null.
         if(updateInfo.sName != null && !SiSStringTemplates.IsIgnore(updateInfo.sName))
            Name = updateInfo.sName;
         if(updateInfo.sInterface != null && !SiSStringTemplates.IsIgnore(updateInfo.sInterface))
            Interface = updateInfo.sInterface;
         if(updateInfo.sDeviceIP != null && !SiSStringTemplates.IsIgnore(updateInfo.sDeviceIP))
            DeviceIP = updateInfo.sDeviceIP;
         if(updateInfo.eDeviceType != SiEDeviceType.Ignore)
            DeviceType = updateInfo.eDeviceType;
         if(updateInfo.eStatusIcon != SiEDeviceStatusIcon.Ignore)
            StatusIcon = updateInfo.eStatusIcon;
         if(updateInfo.eStatus != SiEDeviceStatus.Ignore)
            Status = updateInfo.eStatus;
         if(updateInfo.sInfoText != null && !SiSStringTemplates.IsIgnore(updateInfo.sInfoText))
            InfoText = updateInfo.sInfoText;
         Axes = updateInfo.uiAxes;
         AdditionalAngles = updateInfo.uiAdditionalAngles;
         // Only Ignore is skipped; none is copied, so an update can return DisabledToolTip to
         // none.
         if(updateInfo.m_eDisabledToolTip != SiEDisabledDeviceToolTip.Ignore)
            DisabledToolTip = updateInfo.m_eDisabledToolTip;
         // Called last, after all members above have been assigned.
         base.OnUpdate(updateInfo);
      }

      /// <summary>
      /// The constructor is protected because the class is abstract; only subclasses such as
      /// SiCDeviceInfoViewModel construct it.
      /// </summary>
      protected _SiCDeviceInfoViewModel(){}

   }
}
