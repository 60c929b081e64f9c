/*
 * Shows an acquisition device as a dock bar icon and turns controller messages and mouse input
 * into icon, label, status and on/off state. While the control is loaded, two message kinds are
 * registered. Device status data is queued and handled by MessageProcess, which picks the brush
 * from the device type and started flag, picks the label, and updates visibility, enabled,
 * selected, DeviceAcquire and DeviceStatus. Set-value data is queued and handled by
 * MessageQueueController_Process, which arms the everywhere-click helper with the control's bounds
 * in the main window. Mouse presses, releases and double clicks on the control are turned into
 * button states and posted as start-device messages. OnLoaded must run before any message arrives
 * because it creates the queues the arrival handlers enqueue into, and OnUnloaded detaches what
 * OnLoaded attached.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using FenraNo;
using FenraNo.Base;
using VelleVan;
using SiCommonGUI.Controls.Acquire;
using VelleVan.Consts;

namespace SiCommonGUI.Controls
{
    public partial class SiCDockIconPresenterControlAcquire : SiCDockIconPresenterControl
    {
        protected bool _isVisible;
        /// <summary>
        /// Controls whether the on/off switch part of the icon is shown; it defaults to Visible and
        /// MessageProcess changes it through SetCurrentValue depending on device type and status.
        /// </summary>
        public static readonly DependencyProperty OnOffVisibilityProperty = DependencyProperty.Register(
            "OnOffVisibility", typeof(Visibility), typeof(SiCDockIconPresenterControlAcquire),
            new FrameworkPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Nullable started state of the device, null by default. Because the metadata passes
        /// DeviceAcquirePropertyChanged, every actual change of the value raises
        /// DeviceAcquireChanged, while assigning the same value again raises nothing through this
        /// path.
        /// </summary>
        public static readonly DependencyProperty DeviceAcquireProperty = DependencyProperty.Register(
            "DeviceAcquire", typeof(bool?), typeof(SiCDockIconPresenterControlAcquire),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsParentArrange,
                DeviceAcquirePropertyChanged, null, false, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        /// <summary>
        /// Last known device status, defaulting to OK. A change runs OnStatusChanged through
        /// DeviceStatusPropertyChanged, which switches the notification state between Error and
        /// None; the fifth metadata argument prohibits animating the property.
        /// </summary>
        public static readonly DependencyProperty DeviceStatusProperty = DependencyProperty.Register("DeviceStatus",
            typeof(EGUIAcquireDeviceStatus),
            typeof(SiCDockIconPresenterControlAcquire),
            new FrameworkPropertyMetadata(EGUIAcquireDeviceStatus.OK,
                FrameworkPropertyMetadataOptions.AffectsParentArrange,
                DeviceStatusPropertyChanged, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        public static readonly DependencyProperty DeviceSelectedProperty;

        /// <summary>
        /// Enum für die Device Types + deren Icons
        /// </summary>
        public enum Devices
        {
            /// <summary>
            /// Each device has an On and an Off member, with NoDevice as the single exception;
            /// within this class the members serve only as keys into dictTypeToIconBrush, so a new
            /// device needs both brush entries there and a case in MessageProcess.
            /// </summary>
            eBlueCamOn = -1,
            eBlueCamOff = 0,
            eInEosBlueOn = 1,
            eInEosBlueOff = 2,
            eCCTCamOn = 3,
            eCCTCamOff = 4,
            eInEos2On = 5,
            eInEos2Off = 6,
            eInEos2MOff = 7,
            eInEos2MOn = 8,
            eApolloDIOff = 9,
            eApolloDIOn = 10,
            eFileOff = 11,
            eFileOn = 12,
            eNoDevice = 13,
            eApolloDI2Off = 14,
            eApolloDI2On = 15,
            eQCCOn = 16,
            eQCCOff = 17,
        }

        /// <summary>
        /// Brushes are looked up in application resources once, when the class is first
        /// initialized. TryFindResource yields null for a missing key and the as-cast yields null
        /// for a resource that is not a Brush, so such entries hold null instead of throwing. The
        /// ApolloDI2 entries use the same resource keys as ApolloDI, so both devices show identical
        /// icons.
        /// </summary>
        private static Dictionary<Devices, System.Windows.Media.Brush> dictTypeToIconBrush =
            new Dictionary<Devices, System.Windows.Media.Brush>() {
                        {Devices.eBlueCamOn, Application.Current.TryFindResource("IDI_Dockbar_AcquireOn" + 45) as System.Windows.Media.Brush},
                        {Devices.eBlueCamOff, Application.Current.TryFindResource("IDI_Dockbar_AcquireOff" + 45) as System.Windows.Media.Brush},
                        {Devices.eInEosBlueOn, Application.Current.TryFindResource("IDI_Dockbar_AcquireInEosBlueOn" + 45) as System.Windows.Media.Brush},
                        {Devices.eInEosBlueOff, Application.Current.TryFindResource("IDI_Dockbar_AcquireInEosBlueOff" + 45) as System.Windows.Media.Brush},
                        {Devices.eCCTCamOn, Application.Current.TryFindResource("IDI_Dockbar_AcquireCCTCamOn" + 45) as System.Windows.Media.Brush},
                        {Devices.eCCTCamOff, Application.Current.TryFindResource("IDI_Dockbar_AcquireCCTCamOff" + 45) as System.Windows.Media.Brush},
                        {Devices.eInEos2On, Application.Current.TryFindResource("IDI_Dockbar_AcquireInEos2On" + 45) as System.Windows.Media.Brush},
                        {Devices.eInEos2Off, Application.Current.TryFindResource("IDI_Dockbar_AcquireInEos2Off" + 45) as System.Windows.Media.Brush},
                        {Devices.eInEos2MOn, Application.Current.TryFindResource("IDI_Dockbar_AcquireInEos2MOn" + 45) as System.Windows.Media.Brush},
                        {Devices.eInEos2MOff, Application.Current.TryFindResource("IDI_Dockbar_AcquireInEos2MOff" + 45) as System.Windows.Media.Brush},
                        {Devices.eApolloDIOn, Application.Current.TryFindResource("IDI_Dockbar_AcquireApolloDIOn" + 45) as System.Windows.Media.Brush},
                        {Devices.eApolloDIOff, Application.Current.TryFindResource("IDI_Dockbar_AcquireApolloDIOff" + 45) as System.Windows.Media.Brush},
                        {Devices.eFileOn, Application.Current.TryFindResource("IDI_Dockbar_AcquireFileOn" + 45) as System.Windows.Media.Brush},
                        {Devices.eFileOff, Application.Current.TryFindResource("IDI_Dockbar_AcquireFileOff" + 45) as System.Windows.Media.Brush},
                        {Devices.eNoDevice, Application.Current.TryFindResource("IDI_Dockbar_AcquireNoDevice" + 45) as System.Windows.Media.Brush},
                        {Devices.eApolloDI2On, Application.Current.TryFindResource("IDI_Dockbar_AcquireApolloDIOn" + 45) as System.Windows.Media.Brush},
                        {Devices.eApolloDI2Off, Application.Current.TryFindResource("IDI_Dockbar_AcquireApolloDIOff" + 45) as System.Windows.Media.Brush},
                        {Devices.eQCCOn, Application.Current.TryFindResource("IDI_Dockbar_AcquireQCCOn" + 45) as System.Windows.Media.Brush},
                        {Devices.eQCCOff, Application.Current.TryFindResource("IDI_Dockbar_AcquireQCCOff" + 45) as System.Windows.Media.Brush},

            };

        /// <summary>
        /// Maps each device to its label resource key, built from the prefix plus the enum name;
        /// for example BlueCam gives IDS_Dockbar_BlueCam. MessageProcess uses it only when the
        /// message carries no description of its own.
        /// </summary>
        private static Dictionary<EGUIAcquireDevice, string> dictTypeToIconTextKey =
            new Dictionary<EGUIAcquireDevice, string>() {
                        {EGUIAcquireDevice.NoDevice, "IDS_Dockbar_" + EGUIAcquireDevice.NoDevice.ToString()},
                        {EGUIAcquireDevice.BlueCam, "IDS_Dockbar_" + EGUIAcquireDevice.BlueCam.ToString()},
                        {EGUIAcquireDevice.InEosBLUE, "IDS_Dockbar_" + EGUIAcquireDevice.InEosBLUE.ToString()},
                        {EGUIAcquireDevice.ApolloDI, "IDS_Dockbar_" + EGUIAcquireDevice.ApolloDI.ToString()},
                        {EGUIAcquireDevice.InEosBLUE2, "IDS_Dockbar_" + EGUIAcquireDevice.InEosBLUE2.ToString()},
                        {EGUIAcquireDevice.CCTCam, "IDS_Dockbar_" + EGUIAcquireDevice.CCTCam.ToString()},
                        {EGUIAcquireDevice.File, "IDS_Dockbar_" + EGUIAcquireDevice.File.ToString()},
                        {EGUIAcquireDevice.InEosBLUE2M, "IDS_Dockbar_" + EGUIAcquireDevice.InEosBLUE2M.ToString()},
                        {EGUIAcquireDevice.ApolloDI2, "IDS_Dockbar_" + EGUIAcquireDevice.ApolloDI2.ToString()},
                        {EGUIAcquireDevice.QCC, "IDS_Dockbar_" + EGUIAcquireDevice.QCC.ToString()}
                    };


        // Messages
        SiCCommandQueue<SiSAcqDeviceInfo> messageQueueData;
        /// <summary>
        /// Both queues are created in OnLoaded and filled by the message arrival handlers; their
        /// items are handled by the methods subscribed to ProcessCommand, not inside the arrival
        /// handlers themselves.
        /// </summary>
        SiCCommandQueue<SCAISetValueMsgData> messageQueueCAISetValueData;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Sichtbarkeit des An / Aus Schalters ")]
        public Visibility OnOffVisibility
        {
            get { return (Visibility)GetValue(OnOffVisibilityProperty); }
            set { SetValue(OnOffVisibilityProperty, value); }
        }

        // Everywhere click to stop essential maps
        private SiCEveryWhereMouseControl _everyWhereClick = new SiCEveryWhereMouseControl();

        public SiCDockIconPresenterControlAcquire()
        {
            InitializeComponent();
        }

        protected override void OnLoaded(RoutedEventArgs e)
        {
            base.OnLoaded(e);

            // The queues are created here rather than in the constructor, so they exist only from
            // the first Loaded onward. RegisterMessages comes after both are created because the
            // arrival handlers enqueue into them at once.
            messageQueueData = new SiCCommandQueue<SiSAcqDeviceInfo>();
            messageQueueData.ProcessCommand += MessageProcess;

            messageQueueCAISetValueData = new SiCCommandQueue<SCAISetValueMsgData>();
            messageQueueCAISetValueData.ProcessCommand += MessageQueueController_Process;

            RegisterMessages();

            // Preview (tunnelling) events are used so that presses reach these handlers even when
            // a child element inside the icon handles the bubbling mouse event.
            this.PreviewMouseDown += Control_MouseDown;
            this.PreviewMouseUp += Control_MouseUp;
            this.PreviewMouseDoubleClick += Control_MouseDoubleClick;

            // Gives UI automation a fixed id for the inner dock icon. The acquire-specific style
            // replaces the icon style only when that resource is found; otherwise the existing
            // style stays.
            AutomationProperties.SetAutomationId(DockIcon, "DockIconPresenterControlAcquire");
            Style ds = TryFindResource("SiRDockIconPresenterTemplateAcquire") as Style;
            if (null != ds)
                DockIcon.Style = ds;

            // Without a main window the size hook is skipped, and the click area is then refreshed
            // only when a MouseClick message arrives.
            if (null != System.Windows.Application.Current?.MainWindow)
            {
                Application.Current.MainWindow.SizeChanged += MainWindow_SizeChanged;
            }
        }

        protected override void OnUnloaded(RoutedEventArgs e)
        {
            base.OnUnloaded(e);

            // Detaches the same handlers OnLoaded attached, so an unloaded control stops reacting
            // to messages, mouse input and window resizing.
            messageQueueData.ProcessCommand -= MessageProcess;
            messageQueueCAISetValueData.ProcessCommand -= MessageQueueController_Process;
            UnregisterMessages();

            this.PreviewMouseDown -= Control_MouseDown;
            this.PreviewMouseUp -= Control_MouseUp;
            this.PreviewMouseDoubleClick -= Control_MouseDoubleClick;

            if (null != System.Windows.Application.Current?.MainWindow)
            {
                Application.Current.MainWindow.SizeChanged -= MainWindow_SizeChanged;
            }
        }

        private void RegisterMessages()
        {
            // Device status messages go to MessageArrived and set-value messages go to
            // SetValueMessageArrived; both handlers only enqueue.
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAIAcquireDeviceStatusLevel2)).Register(
                new SiCAPIMessageHandler<SiSAcqDeviceInfo>.MsgDelegate(MessageArrived));

            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAISetValueLevel3)).Register(
            new SiCAPIMessageHandler<SCAISetValueMsgData>.MsgDelegate(SetValueMessageArrived));
        }

        private void UnregisterMessages()
        {
            // Unregistration builds new delegates for the same instance methods; delegates over
            // the same target and method compare equal, which lets them stand for the ones
            // registered earlier.
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAIAcquireDeviceStatusLevel2)).Unregister(
                new SiCAPIMessageHandler<SiSAcqDeviceInfo>.MsgDelegate(MessageArrived));

            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAISetValueLevel3)).Unregister(
            new SiCAPIMessageHandler<SCAISetValueMsgData>.MsgDelegate(SetValueMessageArrived));
        }

        /// <summary>
        ///  add message to Queue
        /// </summary>
        private void MessageArrived(SiSAcqDeviceInfo data)
        {
            messageQueueData.Enqueue(data);
        }

        /// <summary>
        /// Add Message for Acquire 
        /// </summary>
        /// <param name="data"></param>
        private void SetValueMessageArrived(SCAISetValueMsgData data)
        {
            messageQueueCAISetValueData.Enqueue(data);
        }

        /// <summary>
        /// Message from Controller arrived. Set the new info.
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="args"></param>
        private void MessageProcess(object Sender, SiCHandledEventArgs<SiSAcqDeviceInfo> args)
        {
            // Handling order: the hide-from-dock flag wins over everything else, then come icon
            // and label, visibility, enabled and selected state, started state and status, and
            // finally the on/off switch visibility and the two notifications.
            SiSAcqDeviceInfo data = args.Data;

            // What to show at Dockbar
            if (data.tsShowInDockBar.HasValue && (data.tsShowInDockBar == false))
            {
                // Only an explicit false hides the control here, and the early return leaves icon,
                // label, status and every other property at its previous value. A null flag falls
                // through to normal handling.
                this.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }

            System.Windows.Media.Brush NewIconBrush;
            // An empty label means no usable description was given; each known device case below
            // then replaces it with its resource key, while the default case leaves it empty.
            string deviceLabel = "";
            // Is there a new Name than the resource?
            if (!SiSStringTemplates.IsIgnore(data.m_sDescription)) deviceLabel = data.m_sDescription;
            // Each case picks the On brush only when tsIsStarted is true; false and null both give
            // the Off brush. For example, BlueCam with tsIsStarted null and no description gives
            // eBlueCamOff and the label IDS_Dockbar_BlueCam. NoDevice has one icon regardless of
            // the started state.
            switch (data.eAcqDevice)
            {
                case EGUIAcquireDevice.NoDevice:
                    NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eNoDevice);
                    if (deviceLabel == string.Empty)
                        deviceLabel = TranslateAreaTypeToIconTextKey(data.eAcqDevice);
                    break;
                case EGUIAcquireDevice.BlueCam:
                    if (data.tsIsStarted == true)
                        NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eBlueCamOn);
                    else
                        NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eBlueCamOff);
                    if (deviceLabel == string.Empty)
                        deviceLabel = TranslateAreaTypeToIconTextKey(data.eAcqDevice);
                    break;
                case EGUIAcquireDevice.InEosBLUE:
                    if (data.tsIsStarted == true)
                        NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eInEosBlueOn);
                    else
                        NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eInEosBlueOff);
                    if (deviceLabel == string.Empty)
                        deviceLabel = TranslateAreaTypeToIconTextKey(data.eAcqDevice);
                    break;
                case EGUIAcquireDevice.ApolloDI:
                    if (data.tsIsStarted == true)
                        NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eApolloDIOn);
                    else
                        NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eApolloDIOff);
                    if (deviceLabel == string.Empty)
                        deviceLabel = TranslateAreaTypeToIconTextKey(data.eAcqDevice);
                    break;
                case EGUIAcquireDevice.CCTCam:
                    if (data.tsIsStarted == true)
                        NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eCCTCamOn);
                    else
                        NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eCCTCamOff);
                    if (deviceLabel == string.Empty)
                        deviceLabel = TranslateAreaTypeToIconTextKey(data.eAcqDevice);
                    break;
                case EGUIAcquireDevice.InEosBLUE2:
                    if (data.tsIsStarted == true)
                        NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eInEos2On);
                    else
                        NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eInEos2Off);
                    if (deviceLabel == string.Empty)
                        deviceLabel = TranslateAreaTypeToIconTextKey(data.eAcqDevice);
                    break;
                case EGUIAcquireDevice.InEosBLUE2M:
                    if (data.tsIsStarted == true)
                        NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eInEos2MOn);
                    else
                        NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eInEos2MOff);
                    if (deviceLabel == string.Empty)
                        deviceLabel = TranslateAreaTypeToIconTextKey(data.eAcqDevice);
                    break;
                case EGUIAcquireDevice.File:
                    if (data.tsIsStarted == true)
                        NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eFileOn);
                    else
                        NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eFileOff);
                    if (deviceLabel == string.Empty)
                        deviceLabel = TranslateAreaTypeToIconTextKey(data.eAcqDevice);
                    break;
                case EGUIAcquireDevice.ApolloDI2:
                    if (data.tsIsStarted == true)
                        NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eApolloDI2On);
                    else
                        NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eApolloDI2Off);
                    if (deviceLabel == string.Empty)
                        deviceLabel = TranslateAreaTypeToIconTextKey(data.eAcqDevice);
                    break;
                case EGUIAcquireDevice.QCC:
                    if (data.tsIsStarted == true)
                        NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eQCCOn);
                    else
                        NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eQCCOff);
                    if (deviceLabel == string.Empty)
                        deviceLabel = TranslateAreaTypeToIconTextKey(data.eAcqDevice);
                    break;
                // Unknown device values show the NoDevice icon but get no resource label, so the
                // label is the description or stays empty.
                default:
                    NewIconBrush = TranslateAreaTypeToIconBrush(Devices.eNoDevice);
                    break;
            }

            // Label and brush are applied on every message that reaches this point, even one whose
            // isVisible flag collapses the control.
            BindIconLabelFrontTextProperty(deviceLabel);
            SetDockItemBrush(NewIconBrush);
            // isVisible is nullable: true shows the control, false collapses it, and null keeps
            // the current Visibility.
            if (data.isVisible == true)
            {
                this.Visibility = System.Windows.Visibility.Visible;
            }
            else if (data.isVisible == false)
            {
                this.Visibility = System.Windows.Visibility.Collapsed;
            }

            // Enabled and selected state change only when the message carries a value for them.
            if (data.isEnabled.HasValue) this.IsEnabled = (bool)data.isEnabled;
            if (data.isSelected.HasValue) this.Selected = (bool)data.isSelected;

            // Assigned even when null, so a message without a started flag resets DeviceAcquire to
            // null; a changed value raises DeviceAcquireChanged right here through the property
            // callback.
            DeviceAcquire = data.tsIsStarted;

            // NOSTATUS means the message carries no status, so the previous DeviceStatus is kept
            // and is still the one used for the switch check below.
            if (data.eAcqDeviceStatus != EGUIAcquireDeviceStatus.NOSTATUS)
            {
                DeviceStatus = data.eAcqDeviceStatus;
            }

            EGUIAcquireDeviceStatus deviceStatus = DeviceStatus;
            // The on/off switch is hidden when the device is disconnected, or for NoDevice and
            // File sources. SetCurrentValue changes the effective value without replacing a
            // binding or a local value set on OnOffVisibility.
            if (deviceStatus.Equals(EGUIAcquireDeviceStatus.Disconnected) || data.eAcqDevice.Equals(EGUIAcquireDevice.NoDevice) || data.eAcqDevice.Equals(EGUIAcquireDevice.File))
            {
                this.SetCurrentValue(OnOffVisibilityProperty, Visibility.Collapsed);
            }
            else
            {
                this.SetCurrentValue(OnOffVisibilityProperty, Visibility.Visible);
            }
            // Both notifications run every time, so subscribers hear about each processed message.
            // When DeviceAcquire or DeviceStatus actually changed above, the property callbacks
            // have already run these once, so that message notifies twice.
            OnAcquireChanged();
            OnStatusChanged();
        }

        /// <summary>
        /// Queue for event from Controller
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>

        private void MessageQueueController_Process(object sender, SiCHandledEventArgs<SCAISetValueMsgData> args)
        {
            // Null data is ignored, and only MouseClick data objects are acted on; every other
            // set-value kind is dropped.
            SCAISetValueMsgData Data = args.Data;
            if (Data == null)
                return;

            if (Data.eDataObject.Equals(ECAIValueDataObject.MouseClick))
            {
                // The click area is recomputed just before activation so it matches the control's
                // current place in the main window; the integer value from the message is passed
                // through unchanged.
                _everyWhereClick.CameraRect = SetBoundingRect();
                _everyWhereClick.activate(Data.ValueData.iVal);
            }
        }

        /// <summary>
        /// Returns the control's own bounds in main-window coordinates. TransformToVisual maps
        /// window points into this control, so its Inverse maps the control's rectangle back out; a
        /// 40 by 30 control placed at 200,10 in the window gives a Rect at 200,10 sized 40 by 30.
        /// Without a main window it returns a default zero-sized Rect at the origin.
        /// </summary>
        private Rect SetBoundingRect()
        {

            Rect rect = new Rect();
            Window window = System.Windows.Application.Current?.MainWindow;
            if (window != null)
            {
                System.Windows.Media.GeneralTransform g = window.TransformToVisual(this);
                var rect1 = new Rect(new System.Windows.Size(this.ActualWidth, this.ActualHeight));
                rect = g.Inverse.TransformBounds(rect1);
            }
            return rect;
        }

        /// <summary>
        /// Only Disconnected shows the error state; OK, NOSTATUS and any other status clear the
        /// notification.
        /// </summary>
        public void OnStatusChanged()
        {
            switch (DeviceStatus)
            {
                case EGUIAcquireDeviceStatus.OK:
                    ShowStatusOK();
                    break;
                case EGUIAcquireDeviceStatus.Disconnected:
                    ShowStatusFail();
                    break;
                default:
                    ShowStatusOK();
                    break;
            }
        }

        protected void ShowStatusFail()
        {

            SetNotificationState(EUserNotificationType.Error);
        }

        protected void ShowStatusOK()
        {
            SetNotificationState(EUserNotificationType.None);
        }

        /// <summary>
        /// Copies the event to a local before the null check, so a subscriber removed between the
        /// check and the call cannot cause a null invocation. The args carry the current
        /// DeviceAcquire, which may be null.
        /// </summary>
        protected virtual void OnAcquireChanged()
        {
            DeviceAcquireEventHandler handler = DeviceAcquireChanged;
            if (null != handler) handler(this, new DeviceAcquireEventArgs(DeviceAcquire));
        }

        /// <summary>
        /// Static callbacks named in the property metadata. They run only when the effective value
        /// changes, and they can cast the sender because the properties are registered for this
        /// class.
        /// </summary>
        private static void DeviceStatusPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ((SiCDockIconPresenterControlAcquire)sender).OnStatusChanged();
        }

        private static void DeviceAcquirePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ((SiCDockIconPresenterControlAcquire)sender).OnAcquireChanged();
        }

        [System.ComponentModel.Category("Device")]
        [System.ComponentModel.Description("Status")]
        public EGUIAcquireDeviceStatus DeviceStatus
        {
            get { return (EGUIAcquireDeviceStatus)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }

        [System.ComponentModel.Category("Device")]
        [System.ComponentModel.Description("Selected")]
        public int DeviceSelected
        {
            get { return (int)GetValue(DeviceSelectedProperty); }
            set { SetValue(DeviceSelectedProperty, value); }
        }


        [System.ComponentModel.Category("Device")]
        [System.ComponentModel.Description("Acquire")]
        public bool? DeviceAcquire
        {
            get { return (bool?)GetValue(DeviceAcquireProperty); }
            set { SetValue(DeviceAcquireProperty, value); }
        }


        /// <summary>
        /// None means the button was not left, right or middle, for example an extra side button,
        /// and nothing is posted; every other state is posted as a start-device message together
        /// with false.
        /// </summary>
        private void HandleMouseEvents(ECAIButtonState bs)
        {
            if (bs != ECAIButtonState.None)
            {
                SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAAcqStartDeviceLevel2(bs, false));
            }
        }

        /// <summary>
        /// Returns null for a type without an entry; an entry can also hold null when its resource
        /// was missing at class initialization.
        /// </summary>
        private static System.Windows.Media.Brush TranslateAreaTypeToIconBrush(Devices itemType)
        {
            if (dictTypeToIconBrush.ContainsKey(itemType))
            {
                return dictTypeToIconBrush[itemType];
            }
            return null;

        }

        /// <summary>
        /// Returns null for a device without a key; MessageProcess calls it only from device cases
        /// that all have entries.
        /// </summary>
        private static string TranslateAreaTypeToIconTextKey(EGUIAcquireDevice itemType)
        {
            if (!dictTypeToIconTextKey.ContainsKey(itemType))
            {
                return null;
            }
            return dictTypeToIconTextKey[itemType];
        }

        /// <summary>
        /// A double click also raises the ordinary press and release events, so the controller
        /// receives Down and Up states as well as the state chosen here.
        /// </summary>
        protected void Control_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ECAIButtonState bs = ECAIButtonState.None;
            switch (e.ChangedButton)
            {
                case MouseButton.Left:
                    bs = ECAIButtonState.DoubleClickMouseLeft;
                    break;
                case MouseButton.Right:
                    bs = ECAIButtonState.MidMouseRight;
                    break;
                case MouseButton.Middle:
                    bs = ECAIButtonState.MidMouseMid;
                    break;
            }
            HandleMouseEvents(bs);
        }

        /// <summary>
        /// Left, right and middle presses map to their Down states; any other button leaves None
        /// and posts nothing.
        /// </summary>
        protected void Control_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ECAIButtonState bs = ECAIButtonState.None;
            switch (e.ChangedButton)
            {
                case MouseButton.Left:
                    bs = ECAIButtonState.DownMouseLeft;
                    break;
                case MouseButton.Right:
                    bs = ECAIButtonState.DownMouseRight;
                    break;
                case MouseButton.Middle:
                    bs = ECAIButtonState.DownMouseMid;
                    break;
            }
            HandleMouseEvents(bs);
        }

        /// <summary>
        /// Mirrors Control_MouseDown for releases, mapping to the Up states.
        /// </summary>
        protected void Control_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ECAIButtonState bs = ECAIButtonState.None;
            switch (e.ChangedButton)
            {
                case MouseButton.Left:
                    bs = ECAIButtonState.UpMouseLeft;
                    break;
                case MouseButton.Right:
                    bs = ECAIButtonState.UpMouseRight;
                    break;
                case MouseButton.Middle:
                    bs = ECAIButtonState.UpMouseMid;
                    break;
            }
            HandleMouseEvents(bs);
        }

        /// <summary>
        /// Keeps the everywhere-click area in step with the window layout, since resizing the main
        /// window can move the dock icon within it.
        /// </summary>
        private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _everyWhereClick.CameraRect = SetBoundingRect();
        }

        #region Event Handling

        /// <summary>
        /// Raised when the acquire state changes
        /// </summary>
        public event DeviceAcquireEventHandler DeviceAcquireChanged;
        #endregion
    }
}
