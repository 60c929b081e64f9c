/*
 * Holds one mill device's type, status, status icon, info text, interface, name and serial number
 * as a selectable item that raises change notifications. Each setter stores the value and notifies
 * only when it differs, so repeated assignments raise no events. The serial number also serves as
 * the item key, and setting the status icon also sets IsEnabled.
 */
namespace SiCommonGUI.Controls.Mill
{
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using VelleVan;
  using VelleVan.Consts;
  using VelleVan.Logger;
  using SiCommonGUI.Views.NewMill;
    using FenraNo.Base;

    /// <summary>
    /// ItemKey ties the item's selection identity to SerialNumber, so two instances with equal
    /// serial numbers yield equal keys.
    /// </summary>
    public class SiCMillDeviceModel : SiCSelectableItemNotifyObject
    {

      #region private properties

      private SiEDeviceType _deviceType;
      private SiEDeviceStatus _deviceStatus;
      private SiEDeviceStatusIcon _deviceStatusIcon;
      private string _infoText;
      private string _interface;
      private string _deviceName;
      private UInt32 _serialNumber;
      #endregion

      #region public properties

      public SiEDeviceType DeviceType
      {
        get { return _deviceType; }
        set
        {
          if (_deviceType != value)
          {
            _deviceType = value;
            OnPropertyChanged("DeviceType");
          }
        }
      }
      public SiEDeviceStatus DeviceStatus
      {
        get { return _deviceStatus; }
        set
        {
          if (_deviceStatus != value)
          {
            _deviceStatus = value;
            OnPropertyChanged("DeviceStatus");
          }
        }
      }
      public SiEDeviceStatusIcon DeviceStatusIcon
      {
        get { return _deviceStatusIcon; }
        set
        {
          if (_deviceStatusIcon != value)
          {
            _deviceStatusIcon = value;
            OnPropertyChanged("DeviceStatusIcon");
            // Only the ready icon enables the item, and every other icon disables it. IsEnabled is
            // recomputed only when the icon actually changes.
            IsEnabled = value == SiEDeviceStatusIcon.SI_DEVICESTATUS_READY;
          }
        }
      }
      public string InfoText
      {
        get { return _infoText; }
        set
        {
          // Strings compare by value, and null and empty count as different, so a change from null
          // to empty still notifies.
          if (_infoText != value)
          {
            _infoText = value;
            OnPropertyChanged("InfoText");
          }
        }
      }
      public string Interface
      {
        get { return _interface; }
        set
        {
          if (_interface != value)
          {
            _interface = value;
            OnPropertyChanged("Interface");
          }
        }
      }
      public string DeviceName
      {
        get { return _deviceName; }
        set
        {
          if (_deviceName != value)
          {
            _deviceName = value;
            OnPropertyChanged("DeviceName");
          }
        }
      }
      public UInt32 SerialNumber
      {
        get { return _serialNumber; }
        set
        {
          if (_serialNumber != value)
          {
            _serialNumber = value;
            OnPropertyChanged("SerialNumber");
            // ItemKey is derived from SerialNumber, so its change is announced as well; anything
            // keyed on ItemKey would otherwise keep the old key.
            OnPropertyChanged("ItemKey");
          }
        }
      }

      #endregion

      #region SiCSelectableItemNotifyObject

      public override object ItemKey
      {
        // Returns the serial number boxed as object, so key comparisons must use Equals, since
        // each boxing gives a distinct reference.
        get { return SerialNumber; }
      }

      #endregion


    }
  }
