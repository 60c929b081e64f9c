/*
 * Keeps the GUI's picture of the acquisition device as read-only dependency properties that views
 * can bind to, filled in from incoming device-status messages. The constructor attaches
 * MessageProcess to a command queue's ProcessCommand event and then registers the queue's Enqueue
 * with the handler for SiCAPIMessageGUICAIAcquireDeviceStatusLevel2. Each message therefore passes
 * through the queue before it reaches MessageProcess. MessageProcess applies each field of a
 * SiSAcqDeviceInfo only when the field carries a value, works out the switch state and live-view
 * texts from the stored device, and then raises AcquireDeviceChanged. Instance creates one shared
 * model lazily on first access.
 */
using System;
using System.Windows;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using FenraNo;
using FenraNo.Manager;
using FenraNo.Base;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// As a DependencyObject its setters only work on the thread that created the instance, so
    /// MessageProcess has to be delivered on the thread that first read Instance.
    /// </summary>
    public class SiCAcquireDeviceModel : DependencyObject
    {
        #region private members

        /// <summary>
        /// Buffers incoming device-info messages; whatever the queue hands out through
        /// ProcessCommand lands in MessageProcess.
        /// </summary>
        private readonly SiCCommandQueue<SiSAcqDeviceInfo> _messageQueueAcqDeviceInfo;

        #endregion

        #region private members

        /// <summary>
        /// Set once by InitInstance and kept for the life of the process.
        /// </summary>
        private static SiCAcquireDeviceModel _instance;

        #endregion

        #region ctor
        /// <summary>
        /// Every read goes through InitInstance, so the first read builds the model and registers
        /// it for messages.
        /// </summary>
        public static SiCAcquireDeviceModel Instance
        {
            get
            {
                InitInstance();
                return _instance;
            }
        }

        /// <summary>
        /// Creates the model only when none exists, so repeated calls keep the same object and its
        /// single registration.
        /// </summary>
        public static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCAcquireDeviceModel();
            }

        }
        /// <summary>
        /// Public, so an object made with new alongside Instance registers its own queue and
        /// receives the same messages.
        /// </summary>
        public SiCAcquireDeviceModel()
        {
            _messageQueueAcqDeviceInfo = new SiCCommandQueue<SiSAcqDeviceInfo>();
            // The processor is attached before registration, so anything enqueued once registered
            // already has a handler to reach.
            _messageQueueAcqDeviceInfo.ProcessCommand += MessageProcess;

            RegisterMessages();
        }

        private void RegisterMessages()
        {
            // The handler is looked up by message type, and the queue's Enqueue is the delegate,
            // so messages are buffered rather than processed on arrival.
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAIAcquireDeviceStatusLevel2)).Register(new SiCAPIMessageHandler<SiSAcqDeviceInfo>.MsgDelegate(_messageQueueAcqDeviceInfo.Enqueue));
        }

        private void UnregisterMessages()
        {
            // Delegates over the same target and method compare equal, so this fresh delegate
            // equals the one passed to Register.
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAIAcquireDeviceStatusLevel2)).Unregister(new SiCAPIMessageHandler<SiSAcqDeviceInfo>.MsgDelegate(_messageQueueAcqDeviceInfo.Enqueue));
        }

        #endregion
        #region Dependency Properties

        /// <summary>
        /// Registered read-only: only code holding the key can write it, which is why the private
        /// setter uses the key. Reads NoDevice until a message names a device.
        /// </summary>
        private static readonly DependencyPropertyKey AcquireDevicePropertyKey =
            DependencyProperty.RegisterReadOnly("AcquireDevice", typeof(EGUIAcquireDevice),
                                                typeof(SiCAcquireDeviceModel),
                                                new PropertyMetadata(EGUIAcquireDevice.NoDevice));

        public static readonly DependencyProperty AcquireDeviceProperty = AcquireDevicePropertyKey.DependencyProperty;
        public EGUIAcquireDevice AcquireDevice
        {
            // The key's DependencyProperty is the same object as the public AcquireDeviceProperty
            // field.
            get { return (EGUIAcquireDevice)GetValue(AcquireDevicePropertyKey.DependencyProperty); }
            private set { SetValue(AcquireDevicePropertyKey, value); }
        }

        /// <summary>
        /// Stays Default until MessageProcess derives a switch from a NoDevice message or from a
        /// message with tsIsStarted.
        /// </summary>
        private static readonly DependencyPropertyKey AcquireDeviceSwitchPropertyKey =
            DependencyProperty.RegisterReadOnly("AcquireDeviceSwitch", typeof(SiEAcquireDeviceSwitches),
                                                typeof(SiCAcquireDeviceModel),
                                                new PropertyMetadata(SiEAcquireDeviceSwitches.Default));

        public static readonly DependencyProperty AcquireDeviceSwitchProperty = AcquireDeviceSwitchPropertyKey.DependencyProperty;
        public SiEAcquireDeviceSwitches AcquireDeviceSwitch
        {
            get { return (SiEAcquireDeviceSwitches)GetValue(AcquireDeviceSwitchPropertyKey.DependencyProperty); }
            private set { SetValue(AcquireDeviceSwitchPropertyKey, value); }
        }

        /// <summary>
        /// False until a message carries isVisible.
        /// </summary>
        private static readonly DependencyPropertyKey IsAcquireDeviceSwitchVisiblePropertyKey =
            DependencyProperty.RegisterReadOnly("IsAcquireDeviceSwitchVisible", typeof(bool),
                                                typeof(SiCAcquireDeviceModel),
                                                new PropertyMetadata(false));

        public static readonly DependencyProperty IsAcquireDeviceSwitchVisibleProperty = IsAcquireDeviceSwitchVisiblePropertyKey.DependencyProperty;
        public bool IsAcquireDeviceSwitchVisible
        {
            get { return (bool)GetValue(IsAcquireDeviceSwitchVisiblePropertyKey.DependencyProperty); }
            private set { SetValue(IsAcquireDeviceSwitchVisiblePropertyKey, value); }
        }


        /// <summary>
        /// Reads Available until a message brings a status other than NoChange.
        /// </summary>
        private static readonly DependencyPropertyKey AcquireDeviceStatusPropertyKey =
            DependencyProperty.RegisterReadOnly("AcquireDeviceStatus", typeof(EGUIAcquireDeviceStatus),
                                                typeof(SiCAcquireDeviceModel),
                                                new PropertyMetadata(EGUIAcquireDeviceStatus.Available));

        public static readonly DependencyProperty AcquireDeviceStatusProperty = AcquireDeviceStatusPropertyKey.DependencyProperty;
        public EGUIAcquireDeviceStatus AcquireDeviceStatus
        {
            get { return (EGUIAcquireDeviceStatus)GetValue(AcquireDeviceStatusPropertyKey.DependencyProperty); }
            private set { SetValue(AcquireDeviceStatusPropertyKey, value); }
        }


        /// <summary>
        /// Empty until a message brings a description that IsIgnore does not reject.
        /// </summary>
        private static readonly DependencyPropertyKey AcquireDeviceDescriptionPropertyKey =
            DependencyProperty.RegisterReadOnly("AcquireDeviceDescription", typeof(string),
                                                typeof(SiCAcquireDeviceModel),
                                                new PropertyMetadata(String.Empty));

        public static readonly DependencyProperty AcquireDeviceDescriptionProperty = AcquireDeviceDescriptionPropertyKey.DependencyProperty;
        public string AcquireDeviceDescription
        {
            get { return (string)GetValue(AcquireDeviceDescriptionPropertyKey.DependencyProperty); }
            private set { SetValue(AcquireDeviceDescriptionPropertyKey, value); }
        }

        /// <summary>
        /// Starts true, so the device counts as enabled before any isEnabled arrives.
        /// </summary>
        private static readonly DependencyPropertyKey AcquireDeviceEnabledPropertyKey =
            DependencyProperty.RegisterReadOnly("AcquireDeviceEnabled", typeof(bool),
                                                typeof(SiCAcquireDeviceModel),
                                                new PropertyMetadata(true));
        public bool AcquireDeviceEnabled
        {
            get { return (bool)GetValue(AcquireDeviceEnabledPropertyKey.DependencyProperty); }
            private set { SetValue(AcquireDeviceEnabledPropertyKey, value); }
        }

        /// <summary>
        /// Starts true, so the device counts as started before any tsIsStarted arrives.
        /// </summary>
        private static readonly DependencyPropertyKey AcquireDeviceStartedPropertyKey =
            DependencyProperty.RegisterReadOnly("AcquireDeviceStarted", typeof(bool),
                                                typeof(SiCAcquireDeviceModel),
                                                new PropertyMetadata(true));
        public bool AcquireDeviceStarted
        {
            get { return (bool)GetValue(AcquireDeviceStartedPropertyKey.DependencyProperty); }
            private set { SetValue(AcquireDeviceStartedPropertyKey, value); }
        }

        private static readonly DependencyPropertyKey AcquireDeviceSelectedPropertyKey =
            DependencyProperty.RegisterReadOnly("AcquireDeviceSelected", typeof(bool),
                                                typeof(SiCAcquireDeviceModel),
                                                new PropertyMetadata(false));
        public bool AcquireDeviceSelected
        {
            get { return (bool)GetValue(AcquireDeviceSelectedPropertyKey.DependencyProperty); }
            private set { SetValue(AcquireDeviceSelectedPropertyKey, value); }
        }


        /// <summary>
        /// Written only while the stored device is ICam or ICamFhd; for other devices it keeps its
        /// last text.
        /// </summary>
        private static readonly DependencyPropertyKey LiveViewDescriptionHeaderPropertyKey =
            DependencyProperty.RegisterReadOnly("LiveViewDescriptionHeader", typeof(string),
                                                typeof(SiCAcquireDeviceModel),
                                                new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty LiveViewDescriptionHeaderProperty = LiveViewDescriptionHeaderPropertyKey.DependencyProperty;
        public string LiveViewDescriptionHeader
        {
            get { return (string)GetValue(LiveViewDescriptionHeaderPropertyKey.DependencyProperty); }
            private set { SetValue(LiveViewDescriptionHeaderPropertyKey, value); }
        }

        private static readonly DependencyPropertyKey LiveViewDescriptionDetailPropertyKey =
            DependencyProperty.RegisterReadOnly("LiveViewDescriptionDetail", typeof(string),
                                                typeof(SiCAcquireDeviceModel),
                                                new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty LiveViewDescriptionDetailProperty = LiveViewDescriptionDetailPropertyKey.DependencyProperty;
        public string LiveViewDescriptionDetail
        {
            get { return (string)GetValue(LiveViewDescriptionDetailPropertyKey.DependencyProperty); }
            private set { SetValue(LiveViewDescriptionDetailPropertyKey, value); }
        }
        #endregion

        /// <summary>
        /// Runs once per queued message. Each step depends on the stored AcquireDevice being
        /// updated first, and the live-view texts are set last so that later conditions override
        /// earlier ones.
        /// </summary>
        private void MessageProcess(object sender, SiCHandledEventArgs<SiSAcqDeviceInfo> args)
        {
            SiSAcqDeviceInfo info = args.Data;
            // A description that IsIgnore accepts leaves the current text unchanged.
            if (!SiSStringTemplates.IsIgnore(info.m_sDescription))
            {
                AcquireDeviceDescription = info.m_sDescription;
            }

            // The new device is stored before the switch is worked out. The switch uses the
            // stored value, so a message with NoChange reaches the current device's case.
            if (!info.eAcqDevice.Equals(EGUIAcquireDevice.NoChange))
            {
                AcquireDevice = info.eAcqDevice;
            }

            // Called for every message, after the device is stored and before the switch and flags
            // are updated.
            SiCDockbarManager.Instance.SetDockbarVisiblityInCurrentTab();

            // Tests the incoming value, not the stored one. A NoDevice message sets the switch to
            // NoDevice whether or not tsIsStarted is present. A message with no tsIsStarted leaves
            // the switch as it was.
            if (info.eAcqDevice.Equals(EGUIAcquireDevice.NoDevice))
            {
                AcquireDeviceSwitch = SiEAcquireDeviceSwitches.NoDevice;
            }
            else if (info.tsIsStarted.HasValue)
            {
                bool started = info.tsIsStarted.Value;
                // The switch is keyed on the stored AcquireDevice, so NoChange with tsIsStarted
                // sets the On/Off state of the current device.
                switch (AcquireDevice)
                {
                    case EGUIAcquireDevice.CAD:
                        AcquireDeviceSwitch = started ? SiEAcquireDeviceSwitches.CadOn : SiEAcquireDeviceSwitches.CadOff;
                        break;
                    case EGUIAcquireDevice.CAP:
                        AcquireDeviceSwitch = started ? SiEAcquireDeviceSwitches.CapOn : SiEAcquireDeviceSwitches.CapOff;
                        break;
                    case EGUIAcquireDevice.Crystal:
                        AcquireDeviceSwitch = started ? SiEAcquireDeviceSwitches.CrystalOn : SiEAcquireDeviceSwitches.CrystalOff;
                        break;
                    case EGUIAcquireDevice.PreScan:
                        AcquireDeviceSwitch = started ? SiEAcquireDeviceSwitches.PreScanOn : SiEAcquireDeviceSwitches.PreScanOff;
                        break;
                    case EGUIAcquireDevice.EQUIA:
                        AcquireDeviceSwitch = started ? SiEAcquireDeviceSwitches.EquiaOn : SiEAcquireDeviceSwitches.EquiaOff;
                        break;
                    case EGUIAcquireDevice.ICam:
                        AcquireDeviceSwitch = started ? SiEAcquireDeviceSwitches.ICamOn : SiEAcquireDeviceSwitches.ICamOff;
                        break;
                    case EGUIAcquireDevice.CEREC_Guide:
                        AcquireDeviceSwitch = started ? SiEAcquireDeviceSwitches.CecAcqOn : SiEAcquireDeviceSwitches.CecAcqOff;
                        break;
                    case EGUIAcquireDevice.InLab_UsbCam:
                        AcquireDeviceSwitch = started ? SiEAcquireDeviceSwitches.InLab_UsbCamOn : SiEAcquireDeviceSwitches.InLab_UsbCamOff;
                        break;
                    case EGUIAcquireDevice.ICamFhd:
                        AcquireDeviceSwitch = started ? SiEAcquireDeviceSwitches.ICamFhdOn : SiEAcquireDeviceSwitches.ICamFhdOff;
                        break;
                    // Covers any stored device not listed. For example, with NoDevice stored, a
                    // message with NoChange and tsIsStarted true lands here and sets Default.
                    default:
                        AcquireDeviceSwitch = SiEAcquireDeviceSwitches.Default;
                        break;
                }
            }

            // Like the flags below, this changes only when the message carries a value; a null
            // keeps the previous state.
            if (info.tsIsStarted.HasValue)
            {
                AcquireDeviceStarted = info.tsIsStarted.Value;
            }
            if(info.isVisible.HasValue)
            {
                IsAcquireDeviceSwitchVisible = info.isVisible.Value;
            }
            if (info.isEnabled.HasValue)
            {
                AcquireDeviceEnabled = info.isEnabled.Value;
            }
            if (info.isSelected.HasValue)
            {
                AcquireDeviceSelected = info.isSelected.Value;
            }
            // NoChange keeps the previous status.
            if (!info.eAcqDeviceStatus.Equals(EGUIAcquireDeviceStatus.NoChange))
            {
                AcquireDeviceStatus = info.eAcqDeviceStatus;
            }

            // Uses the stored device, so a NoChange message still updates ICam texts. The device
            // name is formatted into the resource key: with ICam stored and tsIsStarted false, the
            // keys are IDS_ICam_SwitchedOffHeader and IDS_ICam_SwitchedOffDetail.
            if (AcquireDevice == EGUIAcquireDevice.ICam || AcquireDevice == EGUIAcquireDevice.ICamFhd)
            {
                if (info.tsIsStarted.HasValue)
                {
                    if (info.tsIsStarted == false)
                    {
                        LiveViewDescriptionHeader = SiCLanguageManager.TranslateString(string.Format("IDS_{0}_SwitchedOffHeader", AcquireDevice), "");
                        LiveViewDescriptionDetail = SiCLanguageManager.TranslateString(string.Format("IDS_{0}_SwitchedOffDetail", AcquireDevice), "");
                    }

                    // Compares the incoming status, not the stored one. Because it is assigned
                    // after the switched-off texts, sleep-mode texts win when both apply. They
                    // apply only when tsIsStarted is present.
                    if (info.eAcqDeviceStatus == EGUIAcquireDeviceStatus.AcquireDeviceStatusSleepMode_2)
                    {
                        LiveViewDescriptionHeader = SiCLanguageManager.TranslateString(string.Format("IDS_{0}_SleepModeHeader", AcquireDevice), "");
                        LiveViewDescriptionDetail = SiCLanguageManager.TranslateString(string.Format("IDS_{0}_SleepModeDetail", AcquireDevice), "");
                    }
                }

                // Checked last, so the locked texts replace any switched-off or sleep-mode texts
                // set above. Other devices never get them.
                if (info.tsIsLocked.HasValue && info.tsIsLocked == true)
                {
                    LiveViewDescriptionHeader = SiCLanguageManager.TranslateString(
                        "IDS_eGUI_AD_LockedHeader", "");
                    LiveViewDescriptionDetail = SiCLanguageManager.TranslateString(
                        "IDS_eGUI_AD_LockedDetail", "");
                }
            }

            // Raised after every processed message, even when no property changed.
            OnAcquireDeviceChanged();
        }

        public event EventHandler AcquireDeviceChanged;
        /// <summary>
        /// The null test keeps a message with no subscribers from throwing.
        /// </summary>
        private void OnAcquireDeviceChanged()
        {
            if (AcquireDeviceChanged != null)
            {
                AcquireDeviceChanged(this, EventArgs.Empty);
            }
        }
    }
}
