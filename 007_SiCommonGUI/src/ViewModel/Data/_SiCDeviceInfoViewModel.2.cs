/*
 * Holds one device's data for binding: serial number, name, interface, IP address, type, status
 * and status icon, info text, axis counts and a disabled-state tooltip. Records of type
 * SiSDeviceInfo arrive through OnUpdate, which copies each field into its property and then passes
 * the record to the base class. Setters store and notify only on a real change, so an update with
 * unchanged data raises no notifications. Strings and enums carry skip markers that leave the
 * current value in place, while the numeric fields are always overwritten.
 */
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
    public abstract class _SiCDeviceInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSDeviceInfo>
    {
        #region Properties

        public virtual uint SerialNumber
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

        public virtual string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual string Interface
        {
            get => _interface;
            set
            {
                if (_interface != value)
                {
                    _interface = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual string DeviceIP
        {
            get => _deviceIP;
            set
            {
                if (_deviceIP != value)
                {
                    _deviceIP = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual SiEDeviceType DeviceType
        {
            get => _deviceType;
            set
            {
                if (_deviceType != value)
                {
                    _deviceType = value;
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

        public virtual SiEDeviceStatus Status
        {
            get => _status;
            set
            {
                if (_status != value)
                {
                    _status = value;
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

        public virtual uint Axes
        {
            get => _axes;
            set
            {
                if (_axes != value)
                {
                    _axes = value;
                    OnPropertyChanged();
                }
            }
        }

        public virtual uint AdditionalAngles
        {
            get => _additionalAngles;
            set
            {
                if (_additionalAngles != value)
                {
                    _additionalAngles = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Set independently of Status in OnUpdate, so a record can change the tooltip without
        /// touching the reported status, or the other way round.
        /// </summary>
        public virtual SiEDisabledDeviceToolTip DisabledToolTip
        {
            get => _disabledToolTip;
            set
            {
                if (_disabledToolTip != value)
                {
                    _disabledToolTip = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Empty hook; SiCDeviceInfoViewModel calls it from its constructor before any record is
        /// applied.
        /// </summary>
        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// Set properties based on received data.
        /// </summary>
        protected override void OnUpdate(SiSDeviceInfo updateInfo)
        {
            // The serial number has no skip marker: every record overwrites it, so a record that
            // sends 0 replaces a known serial with 0.
            SerialNumber = updateInfo.uiSerialNumber;

            // Null or ignore-template strings keep the previous name; Interface, DeviceIP and
            // InfoText use the same test, so a record carrying only status leaves the shown texts
            // unchanged.
            if (updateInfo.sName != null && !SiSStringTemplates.IsIgnore(updateInfo.sName))
            {
                Name = updateInfo.sName;
            }

            if (updateInfo.sInterface != null && !SiSStringTemplates.IsIgnore(updateInfo.sInterface))
            {
                Interface = updateInfo.sInterface;
            }

            if (updateInfo.sDeviceIP != null && !SiSStringTemplates.IsIgnore(updateInfo.sDeviceIP))
            {
                DeviceIP = updateInfo.sDeviceIP;
            }

            // Ignore values are skipped, so a partial update keeps the last known type, icon and
            // status, while Unknown is shown as reported.
            if (updateInfo.eDeviceType != SiEDeviceType.Ignore)
            {
                DeviceType = updateInfo.eDeviceType;
            }

            if (updateInfo.eStatusIcon != SiEDeviceStatusIcon.Ignore)
            {
                StatusIcon = updateInfo.eStatusIcon;
            }

            if (updateInfo.eStatus != SiEDeviceStatus.Ignore)
            {
                Status = updateInfo.eStatus;
            }

            if (updateInfo.sInfoText != null && !SiSStringTemplates.IsIgnore(updateInfo.sInfoText))
            {
                InfoText = updateInfo.sInfoText;
            }

            // Axis counts are copied unconditionally, like the serial number; a record with Axes 0
            // sets 0 even if 5 was shown before.
            Axes = updateInfo.uiAxes;
            AdditionalAngles = updateInfo.uiAdditionalAngles;

            // Only Ignore is skipped, so an update can clear the tooltip back to EVERYTHING_OK.
            if (updateInfo.m_eDisabledToolTip != SiEDisabledDeviceToolTip.Ignore)
            {
                DisabledToolTip = updateInfo.m_eDisabledToolTip;
            }

            // Called last, after every property reflects the record.
            base.OnUpdate(updateInfo);
        }

        #endregion


        #region Fields

        /// <summary>
        /// Defaults (0, null and each enum's default value) remain until the first update writes
        /// them.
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

        #endregion
    }
}
