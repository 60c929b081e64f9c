/*
 * Shows one acquisition device as a dock icon and keeps it in step with device-status messages,
 * turning mouse input on the icon into start-device messages. Incoming status and set-value
 * messages can arrive on any thread, so they are only enqueued and then handled by the two queue
 * callbacks. Status handling picks an icon brush and label, updates visibility, enabled, selected,
 * acquire and status, and refreshes the notification state. OnLoaded must run before OnUnloaded,
 * because it creates the queues, registers the message handlers and hooks the mouse and
 * main-window events that OnUnloaded releases. The click-outside helper gets the icon's rectangle
 * in main-window coordinates, recomputed on activation and on every main-window resize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Automation;

using FenraNo;
using FenraNo.Base;
using VelleVan;
using VelleVan.Consts;

using SiCommonGUI.Controls.Acquire;

namespace SiCommonGUI.Controls {
    public partial class SiCDockIconPresenterControlAcquire : SiCDockIconPresenterControl {

        //////////////////////////////////////////////////////////////////////////
        // Fields
        #region Fields

#pragma warning disable 414
        protected bool _isVisible = false;
#pragma warning restore 414

        //////////////////////////////////////////////////////////////////////////
        // Attached Properties
        #region Properties

        public static readonly DependencyProperty OnOffVisibilityProperty = DependencyProperty.Register("OnOffVisibility", typeof(System.Windows.Visibility), typeof(SiCDockIconPresenterControlAcquire),
             new FrameworkPropertyMetadata(new PropertyChangedCallback(SiCommonGUI.Controls.SiCDockIconPresenterControlAcquire.DeviceStatusPropertyChanged)));
        /// <summary>
        /// Its change callback is the same one used by DeviceStatus. MessageProcess sets this value
        /// with SetCurrentValue, which changes the effective value without replacing a binding or
        /// local value set on it.
        /// </summary>
        [Category("Evvovik"), Description("Sichtbarkeit des An / Aus Schalters "), Browsable(true)]
        public System.Windows.Visibility OnOffVisibility {
            get { return (System.Windows.Visibility)GetValue(OnOffVisibilityProperty); }
            set { SetValue(OnOffVisibilityProperty, value); }
        }
        // Steckdose aktuell angeschlossen
        public static readonly DependencyProperty DeviceAcquireProperty = DependencyProperty.Register("DeviceAcquire", typeof(System.Nullable<bool>), typeof(SiCDockIconPresenterControlAcquire),
             new FrameworkPropertyMetadata(new PropertyChangedCallback(SiCDockIconPresenterControlAcquire.DeviceAcquirePropertyChanged)));
        /// <summary>
        /// Nullable: null is stored when a status message has no started state. The change callback
        /// raises DeviceAcquireChanged only when the stored value actually changes.
        /// </summary>
        [Category("Device"), Description("Acquire")]
        public System.Nullable<bool> DeviceAcquire {
            get { return (System.Nullable<bool>)GetValue(DeviceAcquireProperty); }
            set { SetValue(DeviceAcquireProperty, value); }
        }

        // Steckdose Gerätestatus
        public static readonly DependencyProperty DeviceStatusProperty = DependencyProperty.Register("DeviceStatus", typeof(VelleVan.Consts.EGUIAcquireDeviceStatus), typeof(SiCDockIconPresenterControlAcquire),
             new FrameworkPropertyMetadata(new PropertyChangedCallback(SiCDockIconPresenterControlAcquire.DeviceStatusPropertyChanged)));
        /// <summary>
        /// Each change reruns OnStatusChanged, so setting EDS_FAIL switches the notification state
        /// at once, without waiting for the end of MessageProcess.
        /// </summary>
        [Category("Device"), Description("Status")]
        public VelleVan.Consts.EGUIAcquireDeviceStatus DeviceStatus {
            get { return (VelleVan.Consts.EGUIAcquireDeviceStatus)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }

        /// <summary>
        /// Registered with no change callback, so it only stores the number; its default is 0.
        /// </summary>
        public static readonly DependencyProperty DeviceSelectedProperty = DependencyProperty.Register("DeviceSelected", typeof(Int32), typeof(SiCDockIconPresenterControlAcquire),
                    new FrameworkPropertyMetadata());
        [Category("Device"), Description("Selected")]
        public Int32 DeviceSelected {
            get { return (Int32)GetValue(DeviceSelectedProperty); }
            set { SetValue(DeviceSelectedProperty, value); }
        }

        #endregion

        /// <summary>
        /// Shared by all instances and keyed by Devices, so on and off states of one device map to
        /// separate brushes. A missing key gives a null brush rather than an exception.
        /// </summary>
        private static Dictionary<Devices, Brush> dictTypeToIconBrush;

        // Messagequeue to resolve Threading Issues
        private SiCCommandQueue<VelleVan.Consts.SiSAcqDeviceInfo> messageQueueData;
        /// <summary>
        /// Second queue for set-value messages, kept apart from status messages so each payload
        /// type has its own processing callback.
        /// </summary>
        private SiCCommandQueue<VelleVan.Consts.SiSCAISetValueMsgData> messageQueueCAISetValueData;
        /// <summary>
        /// Keyed by EGUIAcquireDevice rather than Devices, because the fallback label does not
        /// depend on the started state.
        /// </summary>
        private static Dictionary<EGUIAcquireDevice, string> dictTypeToIconTextKey;
 
        #endregion

        /// <summary>
        /// Only eBlueCamOn is pinned to -1; the rest count up from it, so eBlueCamOff is 0,
        /// eNoDevice is 13 and eQCCOff is 17. On/off order differs between devices, so always refer
        /// to members by name. In this class the values serve only as keys into
        /// dictTypeToIconBrush.
        /// </summary>
        public enum Devices {
            eBlueCamOn = -1,
            eBlueCamOff,
            eInEosBlueOn,
            eInEosBlueOff,
            eCCTCamOn,
            eCCTCamOff,
            eInEos2On,
            eInEos2Off,
            eInEos2MOff,
            eInEos2MOn,
            eApolloDIOff,
            eApolloDIOn,
            eFileOff,
            eFileOn,
            eNoDevice,
            eApolloDI2Off,
            eApolloDI2On,
            eQCCOn,
            eQCCOff
        }

        // Behaviour Eigenschaft
        public event DeviceAcquireEventHandler DeviceAcquireChanged;

        /// <summary>
        /// One helper per control. It holds the rectangle that CameraRect receives and is switched
        /// by activate with the integer from a set-value message.
        /// </summary>
        private SiCommonGUI.Controls.Acquire.SiCEveryWhereMouseControl _everyWhereClick = new SiCommonGUI.Controls.Acquire.SiCEveryWhereMouseControl();

        ////////////////////////////////////////////////////////////////////////
        //
        // Constructors
        #region Constructors

        public SiCDockIconPresenterControlAcquire() {
            // Builds the XAML-declared content, including DockIcon, which OnLoaded later restyles
            // and tags.
            InitializeComponent();
        }

        #endregion

        ////////////////////////////////////////////////////////////////////////
        //
        // Event Handlers
        #region Event Handlers

        protected override void OnLoaded(RoutedEventArgs e)
        {
            // Base handling runs first, before the queues and handlers below are created.
            base.OnLoaded(e);

            // Create an initialize a message queue object
            //
            messageQueueData = new SiCCommandQueue<VelleVan.Consts.SiSAcqDeviceInfo>();
            // Subscribing before RegisterMessages means any message enqueued right after
            // registration already has a processor attached.
            messageQueueData.ProcessCommand += MessageProcess;

            messageQueueCAISetValueData = new SiCCommandQueue<VelleVan.Consts.SiSCAISetValueMsgData>();
            // Set-value messages go through their own queue and callback; only the click-outside
            // command is acted on there.
            messageQueueCAISetValueData.ProcessCommand += MessageQueueController_Process;

            // Register CAPI messages
            RegisterMessages();

            // Preview (tunnelling) events reach this control before its children, so clicks on
            // inner parts of the icon are still seen. The handlers never set Handled, so the
            // events continue down as usual.
            PreviewMouseDown += Control_MouseDown;
            PreviewMouseUp += Control_MouseUp;
            PreviewMouseDoubleClick += Control_MouseDoubleClick;

            // Gives the inner icon a fixed automation ID so UI automation tools can locate it.
            AutomationProperties.SetAutomationId(DockIcon, "DockIconPresenterControlAcquire");

            // get Template.
            Style myTemplate = TryFindResource("SiRDockIconPresenterTemplateAcquire") as Style;
            // TryFindResource returns null when no matching resource is in scope; the icon then
            // keeps the style it already had.
            if (myTemplate != null) {
                DockIcon.Style = myTemplate;
            }

            // No null check here: Application.Current and its MainWindow must exist when the
            // control loads.
            Application.Current.MainWindow.SizeChanged += MainWindow_SizeChanged;
        }
 
        /// <summary>
        /// Assumes OnLoaded ran first, since the queue fields are dereferenced without a null
        /// check.
        /// </summary>
        protected override void OnUnloaded(RoutedEventArgs e)
        {
            base.OnUnloaded(e);

            // Detaches the processors, so messages already queued will not reach the handlers
            // after unload.
            messageQueueData.ProcessCommand -= MessageProcess;
            messageQueueCAISetValueData.ProcessCommand -= MessageQueueController_Process;

            // Unregister CAPI messages
            UnregisterMessages();

            PreviewMouseDown -= Control_MouseDown;
            PreviewMouseUp -= Control_MouseUp;
            PreviewMouseDoubleClick -= Control_MouseDoubleClick;

            // Checked here because during application shutdown the application or main window may
            // already be gone when the control unloads.
            if (Application.Current != null && Application.Current.MainWindow != null) {
                Application.Current.MainWindow.SizeChanged -= MainWindow_SizeChanged;
            }
        }

        #endregion

        /// <summary>
        /// Register CAPI messages and assign event handlers.
        /// </summary>
        private void RegisterMessages()
        {
            // Status messages go to MessageArrived and set-value messages to
            // SetValueMessageArrived; both only enqueue.
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAIAcquireDeviceStatusLevel2)).
                Register(new SiCAPIMessageHandler<SiSAcqDeviceInfo>.MsgDelegate(MessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAISetValueLevel3)).
            Register(new SiCAPIMessageHandler<SiSCAISetValueMsgData>.MsgDelegate(SetValueMessageArrived));

        }

        /// <summary>
        /// Unregister all CAPI messages.
        /// </summary>
        private void UnregisterMessages()
        {
            // A new delegate over the same instance and method compares equal to the one
            // registered, which is what lets this unregister the earlier registration.
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAIAcquireDeviceStatusLevel2)).
                Unregister(new SiCAPIMessageHandler<SiSAcqDeviceInfo>.MsgDelegate(MessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAISetValueLevel3)).
               Unregister(new SiCAPIMessageHandler<SiSCAISetValueMsgData>.MsgDelegate(SetValueMessageArrived));
        }

        /// <summary>
        /// Entry function for incoming CAPI messages
        /// The message is put on the message queue which ensures processing on the WPF Gui thread.
        /// </summary>
        /// <param name="data"></param>
        private void MessageArrived(VelleVan.Consts.SiSAcqDeviceInfo data)
        {

            // No UI is touched here; the queue's callback, MessageProcess, does all the work.
            messageQueueData.Enqueue(data);
        }
        private void SetValueMessageArrived(VelleVan.Consts.SiSCAISetValueMsgData data)
        {

            // Same pattern as MessageArrived; the queue hands the data to
            // MessageQueueController_Process.
            messageQueueCAISetValueData.Enqueue(data);

        }


        /// <summary>
        /// Called by MessageQueue to sequentially process queued CAPI messages.
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="args"></param>
        private void MessageProcess(object Sender, SiCHandledEventArgs<SiSAcqDeviceInfo> args) {
            // Runs on the GUI thread via the queue, so it can update dependency properties and
            // visibility directly.
            SiSAcqDeviceInfo msgData = args.Data;

            // Only an explicit false hides the icon, and the early return skips every other update
            // in the message. Null or true falls through.
            if (msgData.tsShowInDockBar.HasValue) {
                if (!msgData.tsShowInDockBar.Value) {
                    this.Visibility = System.Windows.Visibility.Collapsed;
                    return;
                }
            }

            // Starts empty; a description marked as ignore by the string templates leaves it empty
            // so the device's default text key can take its place below.
            string sIconText = "";
            if (!SiSStringTemplates.IsIgnore(msgData.m_sDescription)) {
                sIconText = msgData.m_sDescription;
            }

            // Each device case follows one pattern: tsIsStarted == true picks the On brush, while
            // false or null picks Off. For example, eInEos2 with tsIsStarted null gives
            // Devices.eInEos2Off. An empty label then falls back to the device's text key.
            Brush dockItemBrush;
            switch (msgData.eAcqDevice) {
                // The no-device case has a single brush, whatever the started state.
                case EGUIAcquireDevice.eNoDevice:
                    dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eNoDevice);
                    if (sIconText == string.Empty) {
                        sIconText = TranslateAreaTypeToIconTextKey(msgData.eAcqDevice);
                    }
                    break;

                case EGUIAcquireDevice.eBlueCam:
                    if (msgData.tsIsStarted == true) {
                        dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eBlueCamOn);
                    } else {
                        dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eBlueCamOff);
                    }
                    if (sIconText == string.Empty) {
                        sIconText = TranslateAreaTypeToIconTextKey(msgData.eAcqDevice);
                    }
                    break;

                case EGUIAcquireDevice.eInEosBlue:
                    if (msgData.tsIsStarted == true) {
                        dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eInEosBlueOn);
                    } else {
                        dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eInEosBlueOff);
                    }
                    if (sIconText == string.Empty) {
                        sIconText = TranslateAreaTypeToIconTextKey(msgData.eAcqDevice);
                    }
                    break;

                case EGUIAcquireDevice.eApolloDI:
                    if (msgData.tsIsStarted == true) {
                        dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eApolloDIOn);
                    } else {
                        dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eApolloDIOff);
                    }
                    if (sIconText == string.Empty) {
                        sIconText = TranslateAreaTypeToIconTextKey(msgData.eAcqDevice);
                    }
                    break;

                case EGUIAcquireDevice.eCCTCam:
                    if (msgData.tsIsStarted == true) {
                        dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eCCTCamOn);
                    } else {
                        dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eCCTCamOff);
                    }
                    if (sIconText == string.Empty) {
                        sIconText = TranslateAreaTypeToIconTextKey(msgData.eAcqDevice);
                    }
                    break;


                case EGUIAcquireDevice.eInEos2:
                    if (msgData.tsIsStarted == true) {
                        dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eInEos2On);
                    } else {
                        dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eInEos2Off);
                    }
                    if (sIconText == string.Empty) {
                        sIconText = TranslateAreaTypeToIconTextKey(msgData.eAcqDevice);
                    }
                    break;

                case EGUIAcquireDevice.eInEos2M:
                    if (msgData.tsIsStarted == true) {
                        dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eInEos2MOn);
                    } else {
                        dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eInEos2MOff);
                    }
                    if (sIconText == string.Empty) {
                        sIconText = TranslateAreaTypeToIconTextKey(msgData.eAcqDevice);
                    }
                    break;

                case EGUIAcquireDevice.eFile:
                    if (msgData.tsIsStarted == true) {
                        dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eFileOn);
                    } else {
                        dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eFileOff);
                    }
                    if (sIconText == string.Empty) {
                        sIconText = TranslateAreaTypeToIconTextKey(msgData.eAcqDevice);
                    }
                    break;

                case EGUIAcquireDevice.eApolloDI2:
                    if (msgData.tsIsStarted == true) {
                        dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eApolloDI2On);
                    } else {
                        dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eApolloDI2Off);
                    }
                    if (sIconText == string.Empty) {
                        sIconText = TranslateAreaTypeToIconTextKey(msgData.eAcqDevice);
                    }
                    break;
                case EGUIAcquireDevice.eQCC:
                    if (msgData.tsIsStarted == true)
                    {
                        dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eQCCOn);
                    }
                    else
                    {
                        dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eQCCOff);
                    }
                    if (sIconText == string.Empty)
                    {
                        sIconText = TranslateAreaTypeToIconTextKey(msgData.eAcqDevice);
                    }
                    break;
                // Unlisted devices get the no-device brush but no fallback text, so their label
                // stays empty unless a description came with the message.
                default:
                    dockItemBrush = TranslateAreaTypeToIconBrush(Devices.eNoDevice);
                    break;
            }

            // A fallback key missing from the dictionary yields null, and that null is what gets
            // bound here.
            BindIconLabelFrontTextProperty(sIconText);

            // May receive null when the chosen Devices key has no brush.
            SetDockItemBrush(dockItemBrush);

            // Set Visibility
            if (msgData.isVisible == true) {
                this.Visibility = System.Windows.Visibility.Visible;
            } else {
                if (msgData.isVisible == false) {
                    this.Visibility = System.Windows.Visibility.Collapsed;
                }
            }

            // Set Enabled
            if (msgData.isEnabled.HasValue)
                this.IsEnabled = msgData.isEnabled.Value;

            // Set Selected
            if (msgData.isSelected.HasValue)
                this.Selected = msgData.isSelected.Value;

            // Set Acquire
            this.DeviceAcquire = msgData.tsIsStarted;

            // Set Status
            if (!msgData.eAcqDeviceStatus.Equals(EGUIAcquireDeviceStatus.EDS_DONTCARE)) {
                this.DeviceStatus = msgData.eAcqDeviceStatus;
            }

            // status sign for dockbutton no, if fail has happend
            if (DeviceStatus.Equals(EGUIAcquireDeviceStatus.EDS_FAIL) ||
                msgData.eAcqDevice.Equals(EGUIAcquireDevice.eNoDevice) ||
                msgData.eAcqDevice.Equals(EGUIAcquireDevice.eFile)) {
                this.SetCurrentValue(OnOffVisibilityProperty, Visibility.Collapsed);
            } else {
                this.SetCurrentValue(OnOffVisibilityProperty, Visibility.Visible);
            }

            // Dependency property callbacks fire only on a change. These direct calls make sure
            // the event is raised and the notification state refreshed on every message, even when
            // neither value changed.
            OnAcquireChanged();
            OnStatusChanged();
        }

        /// <summary>
        /// Handles queued set-value messages on the GUI thread.
        /// </summary>
        private void MessageQueueController_Process(object sender, SiCHandledEventArgs<SiSCAISetValueMsgData> args)
        {
            var oData = args.Data;

            // A null payload is ignored.
            if (oData == null) {
                return;
            }


            // Every other data object is ignored by this control.
            if (oData.eDataObject.Equals(ECAIValueDataObject.eEnableEveryWhereClickOutside)) {
                // All rectangle border must beset direct, on everytimes Control call
                _everyWhereClick.CameraRect = SetBoundingRect();
                // The integer payload is passed through unchanged to the click-outside helper.
                _everyWhereClick.activate(oData.ValueData.iVal);
            }
        }

        /// <summary>
        /// TransformToVisual maps main-window coordinates into this control; its inverse maps the
        /// control's local box (0,0,ActualWidth,ActualHeight) back into window space. A 40x30
        /// control placed at (100,50) with no scaling gives the rectangle (100,50,40,30).
        /// </summary>
        private Rect SetBoundingRect() {
            // The main window must be an ancestor-related visual of this control, otherwise WPF
            // throws InvalidOperationException.
            GeneralTransform childTransform = Application.Current.MainWindow.TransformToVisual(this);
            Rect bounds = (childTransform.Inverse).TransformBounds(new Rect(new Size(this.ActualWidth, this.ActualHeight)));
            return bounds;
        }

        /// <summary>
        /// Only EDS_FAIL switches to the failure notification; EDS_OK, EDS_DONTCARE and any other
        /// value show the normal state.
        /// </summary>
        public void OnStatusChanged()
        {
            switch (DeviceStatus) {
                case EGUIAcquireDeviceStatus.EDS_OK:
                    ShowStatusOK();
                    break;
                case EGUIAcquireDeviceStatus.EDS_FAIL:
                    ShowStatusFail();
                    break;
                default:
                    ShowStatusOK();
                    break;
            }
        }

        protected void ShowStatusFail()
        {
            // Failure uses notification type eSTD.
            SetNotificationState(EUserNotificationType.eSTD);
        }

        protected void ShowStatusOK()
        {
            // Normal state uses notification type eNormal.
            SetNotificationState(EUserNotificationType.eNormal);
        }

        protected virtual void OnAcquireChanged()
        {
            // Copying to a local first keeps the call from failing if the last subscriber detaches
            // between the null check and the invocation.
            DeviceAcquireEventHandler handler = DeviceAcquireChanged;
            if (handler != null) {
                // The current DeviceAcquire value is sent with the event, so handlers receive null
                // when no started state was set.
                handler(this, new DeviceAcquireEventArgs(this.DeviceAcquire));
            }
        }

        #region Attached Propert Handler
        /// <summary>
        /// Static because WPF property callbacks are static; the instance comes from the sender.
        /// </summary>
        private static void DeviceStatusPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // The sender is always this control type, since the property is registered for it.
            SiCDockIconPresenterControlAcquire ctrl = (SiCDockIconPresenterControlAcquire)(DependencyObject)sender;
            ctrl.OnStatusChanged();
        }

        /// <summary>
        /// Runs only when DeviceAcquire actually changes value.
        /// </summary>
        private static void DeviceAcquirePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCDockIconPresenterControlAcquire ctrl = (SiCDockIconPresenterControlAcquire)(DependencyObject)sender;
            ctrl.OnAcquireChanged();
        }
        #endregion

        #region Mouseevents
        /// <summary>
        /// BS_Unknown comes from buttons with no mapping, such as the extra side buttons, and posts
        /// nothing.
        /// </summary>
        private void HandleMouseEvents(ECAIButtonState bs) {
            if (bs == ECAIButtonState.BS_Unknown) {
                return;
            }
            // Each mapped press, release or double click posts one start-device message with the
            // button state.
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAAcqStartDeviceLevel2(bs, false));
        }
        #endregion

        #region PolyBrushStuff
        /// <summary>
        /// Returns null for a key absent from the shared brush table.
        /// </summary>
        private static Brush TranslateAreaTypeToIconBrush(Devices itemType)
        {
            if (dictTypeToIconBrush.ContainsKey(itemType)) {
                return dictTypeToIconBrush[itemType];
            } else {
                return null;
            }
        }

        /// <summary>
        /// Returns null for a device with no text key.
        /// </summary>
        private static string TranslateAreaTypeToIconTextKey(EGUIAcquireDevice itemType)
        {
            if (!dictTypeToIconTextKey.ContainsKey(itemType)) {
                return null;
            }
            return dictTypeToIconTextKey[itemType];
        }

        #endregion


        /// <summary>
        /// WPF also raises down and up events during a double click, so the posted sequence holds
        /// those states as well as the double-click state.
        /// </summary>
        protected void Control_MouseDoubleClick(object sender, MouseButtonEventArgs e) 
        {
            ECAIButtonState btnState = ECAIButtonState.BS_Unknown;
            // Only left, right and middle map to a state; other buttons leave BS_Unknown.
            switch (e.ChangedButton) 
            {
                case MouseButton.Left: btnState = ECAIButtonState.BS_LeftMouseButtonDoubleClicked; break;
                case MouseButton.Right: btnState = ECAIButtonState.BS_RightMouseButtonDoubleClicked; break;
                case MouseButton.Middle: btnState = ECAIButtonState.BS_MiddleMouseButtonDoubleClicked; break;
            }
            HandleMouseEvents(btnState);
        }

        /// <summary>
        /// Press states; the same button mapping as the double-click handler.
        /// </summary>
        protected void Control_MouseDown(object sender, MouseButtonEventArgs e) 
        {
            ECAIButtonState btnState = ECAIButtonState.BS_Unknown;
            switch (e.ChangedButton) 
            {
                case MouseButton.Left: btnState = ECAIButtonState.BS_LeftMouseButtonDown; break;
                case MouseButton.Right: btnState = ECAIButtonState.BS_RightMouseButtonDown; break;
                case MouseButton.Middle: btnState = ECAIButtonState.BS_MiddleMouseButtonDown; break;
            }
            HandleMouseEvents(btnState);
        }

        /// <summary>
        /// Release states; the same button mapping as the other two handlers.
        /// </summary>
        protected void Control_MouseUp(object sender, MouseButtonEventArgs e) 
        {
            ECAIButtonState btnState = ECAIButtonState.BS_Unknown;
            switch (e.ChangedButton) 
            {
                case MouseButton.Left: btnState = ECAIButtonState.BS_LeftMouseButtonUp; break;
                case MouseButton.Right: btnState = ECAIButtonState.BS_RightMouseButtonUp; break;
                case MouseButton.Middle: btnState = ECAIButtonState.BS_MiddleMouseButtonUp; break;
            }
            HandleMouseEvents(btnState);
        }

        #region Event stuff

        /// <summary>
        /// Resizing the window can move the icon, so the stored rectangle is refreshed here as well
        /// as on each activation.
        /// </summary>
        private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e) {
            _everyWhereClick.CameraRect = SetBoundingRect();
        }

        #endregion

    }
}
