using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using SiCommonGUI.ConnectPortal.UserContext;
using System.Windows.Data;
using System.Windows.Threading;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.ConnectPortal;
using SiCommonGUI.Controls.ContextBar;
using FenraNo;
using FenraNo.Diagnostics;
using SiCommonGUI.Controls.CrystalLayer;
using FenraNo.Base;
using SiCommonGUI.Controls.SelectionList;
using FenraNo.Data;
using FenraNo.Manager;
using FenraNo.Position;
using SiCommonGUI.Controls.StepMenu;
using FenraNo.SelectionList;
using FenraNo.StepMenu;
using SiCommonGUI.Windows;
using SiCommonPortalController;
using SiCommonPortalInterface;
using SiCommonPortalInterface.PortalOrder;
using SiCommonPortalInterface.PortalReceiveOrder;
using SiCommonGUI.ConnectPortal.CommonContext;

namespace SiCommonGUI.Managers
{
    public partial class SiCPortalManager : DependencyObject
    {
        private const HorizontalAlignment portalChatDefaultHorizontalAlignment = HorizontalAlignment.Right;
        private const VerticalAlignment portaChatDefaultVerticalAlignment = VerticalAlignment.Top;
        /// <summary>
        /// Together with the top-right alignment, this places the chat panel 75 below the top edge
        /// and 10 from the right edge.
        /// </summary>
        private static readonly Thickness portalChatDefaultMargin = new Thickness(0.0, 75, 10, 0.0);

        public static readonly DependencyProperty MessageCountProperty =
            DependencyProperty.Register("MessageCount", typeof(int), typeof(SiCPortalManager),
                                        new FrameworkPropertyMetadata(default(int)));

        public static readonly DependencyProperty IsPortalChatVisibleProperty =
            DependencyProperty.Register("IsPortalChatVisible", typeof(bool), typeof(SiCPortalManager),
                                        new FrameworkPropertyMetadata(false, IsPortalChatVisiblePropertyChanged));

        public static readonly DependencyProperty IsUserLoggedInProperty =
         DependencyProperty.Register("IsUserLoggedIn", typeof(bool), typeof(SiCPortalManager),
                                     new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty PortalClientTypeProperty =
            DependencyProperty.Register("PortalClientType", typeof(SiEPortalClientType), typeof(SiCPortalManager),
                                        new FrameworkPropertyMetadata(default(SiEPortalClientType)));

        private readonly SiCCommandQueue<SiSMessageGUIPortalControlData> messageQueuePortalControlData =
            new SiCCommandQueue<SiSMessageGUIPortalControlData>();

        private readonly SiCCommandQueue<SiSPortalComOrder> messageQueuePortalOrderData =
            new SiCCommandQueue<SiSPortalComOrder>();

        private readonly SiCCommandQueue<SiSPortalComReceiveOrder> messageQueuePortalReceiveOrderData =
            new SiCCommandQueue<SiSPortalComReceiveOrder>();

        private readonly SiCCommandQueue<SiSPortalComConfiguration> messageQueuePortalConfigurationData =
           new SiCCommandQueue<SiSPortalComConfiguration>();

        private readonly SiCCommandQueue<SiSMessageGUIPortalCommonContextData> messageQueuePortalCommonContextData =
           new SiCCommandQueue<SiSMessageGUIPortalCommonContextData>();

        private readonly SiCCommandQueue<SiSMessageGUIPortalLogoutData> messageQueuePortalLogoutData =
          new SiCCommandQueue<SiSMessageGUIPortalLogoutData>();

        private readonly SiCCommandQueue<SiSMessageGUIPortalChatData> messageQueuePortalChatData =
         new SiCCommandQueue<SiSMessageGUIPortalChatData>();

        private readonly SiCCommandQueue<SiSMessageGUIPortalCaseInfoData> messageQueuePortalCaseInfoData =
               new SiCCommandQueue<SiSMessageGUIPortalCaseInfoData>();

        private readonly SiCCommandQueue<SiSMessageGUIPortalUserContextData> messageQueuePortalUserContextData =
               new SiCCommandQueue<SiSMessageGUIPortalUserContextData>();

        private SiCPortalController portalController;

        /// <summary>
        /// One proxy serves every client. It is a secondary step menu whose optional items never
        /// collapse. It is added to the step menu manager on the first ADD_OR_CHANGE and removed on
        /// REMOVE or after a delete.
        /// </summary>
        private readonly SiCStepMenuModel stepMenuProxy = new SiCStepMenuModel {CanOptionalsCollapse = false, GuiElementKey = new SiCStepMenuPositionKey(new SiCMenuKey(SiEMenuTarget.Guis_SecondaryStepmenu))};
        private SiCPortalControlData savedControlData = null;
        private bool isOrderSentToCore;
        private bool isPortalControllerInitialized;
        private Grid mainPortalGuiControl;
        private Grid mainChatGuiControl;
        private GuiState guiState = GuiState.Visible;

        /// <summary>
        /// As a DependencyObject, the instance belongs to the thread that first reads Instance. Its
        /// dependency properties must be read and written from that thread.
        /// </summary>
        private static SiCPortalManager instance;

        public static void InitInstance()
        {
            if (instance == null)
            {
                instance = new SiCPortalManager();
            }
        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Wird verwendet um den Badge mit der Nachrichtenzahl auch an anderen Stellen außerhalb des PortalChatIcons anzeigen zu können.")]
        public int MessageCount
        {
            get { return (int) GetValue(MessageCountProperty); }
            set { this.SetValue(MessageCountProperty, value); }
        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, ob der Portal Chat aktuell sichtbar ist.")]
        public bool IsPortalChatVisible
        {
            get { return (bool) GetValue(IsPortalChatVisibleProperty); }
            set { this.SetValue(IsPortalChatVisibleProperty, value); }
        }

        private static void IsPortalChatVisiblePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCContextBarManager.Instance.UpdateIsPortalChatVisible((bool)args.NewValue);
        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, ob der Benutzer derzeit angemeldet ist oder nicht.")]
        public bool IsUserLoggedIn
        {
            get { return (bool)GetValue(IsUserLoggedInProperty); }
            set { this.SetValue(IsUserLoggedInProperty, value); }
        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, den aktuellen PortalClientType")]
        public SiEPortalClientType PortalClientType
        {
            get { return (SiEPortalClientType)GetValue(PortalClientTypeProperty); }
            set { this.SetValue(PortalClientTypeProperty, value); }
        }

        public static SiCPortalManager Instance
        {
            get
            {
                InitInstance();

                return instance;
            }
        }


        /// <summary>
        /// The controller must exist before addEvents subscribes to its events.
        /// </summary>
        private SiCPortalManager()
        {
            createPortalController();
            addEvents();
            registerMessages();
        }

        ~SiCPortalManager()
        {
            removeEvents();
        }

        protected void registerMessages()
        {
            SiCLogger.Debug("RegisterMessages for Nova PortalManager");

            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalControlLevel2)).Register(new SiCAPIMessageHandler<SiSMessageGUIPortalControlData>.MsgDelegate(OnPortalControlMessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalOrderLevel2)).Register(new SiCAPIMessageHandler<SiSPortalComOrder>.MsgDelegate(OnPortalOrderMessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalReceiveOrderLevel2)).Register(new SiCAPIMessageHandler<SiSPortalComReceiveOrder>.MsgDelegate(OnPortalReceiveOrderMessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalConfigurationLevel2)).Register(new SiCAPIMessageHandler<SiSPortalComConfiguration>.MsgDelegate(OnPortalConfigurationMessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalCommonContextLevel2)).Register(new SiCAPIMessageHandler<SiSMessageGUIPortalCommonContextData>.MsgDelegate(OnPortalCommonContextMessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalChatLevel2)).Register(new SiCAPIMessageHandler<SiSMessageGUIPortalChatData>.MsgDelegate(onPortalChatMessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalCaseInfoLevel2)).Register(new SiCAPIMessageHandler<SiSMessageGUIPortalCaseInfoData>.MsgDelegate(onPortalCaseInfoMessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalUserContextLevel2)).Register(new SiCAPIMessageHandler<SiSMessageGUIPortalUserContextData>.MsgDelegate(OnPortalUserContextMessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalLogoutLevel2)).Register(new SiCAPIMessageHandler<SiSMessageGUIPortalLogoutData>.MsgDelegate(OnPortalLogoutMessageArrived));

        }

        public void UnregisterMessages()
        {
            SiCLogger.Debug("UnregisterMessages for Nova PortalManager");

            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalControlLevel2)).Unregister(new SiCAPIMessageHandler<SiSMessageGUIPortalControlData>.MsgDelegate(OnPortalControlMessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalOrderLevel2)).Unregister(new SiCAPIMessageHandler<SiSPortalComOrder>.MsgDelegate(OnPortalOrderMessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalReceiveOrderLevel2)).Unregister(new SiCAPIMessageHandler<SiSPortalComReceiveOrder>.MsgDelegate(OnPortalReceiveOrderMessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalConfigurationLevel2)).Unregister(new SiCAPIMessageHandler<SiSPortalComConfiguration>.MsgDelegate(OnPortalConfigurationMessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalCommonContextLevel2)).Unregister(new SiCAPIMessageHandler<SiSMessageGUIPortalCommonContextData>.MsgDelegate(OnPortalCommonContextMessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalChatLevel2)).Unregister(new SiCAPIMessageHandler<SiSMessageGUIPortalChatData>.MsgDelegate(onPortalChatMessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalCaseInfoLevel2)).Unregister(new SiCAPIMessageHandler<SiSMessageGUIPortalCaseInfoData>.MsgDelegate(onPortalCaseInfoMessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalUserContextLevel2)).Unregister(new SiCAPIMessageHandler<SiSMessageGUIPortalUserContextData>.MsgDelegate(OnPortalUserContextMessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalLogoutLevel2)).Unregister(new SiCAPIMessageHandler<SiSMessageGUIPortalLogoutData>.MsgDelegate(OnPortalLogoutMessageArrived));
        }

        private void addEvents()
        {
            SiCLogger.Debug("Adding Events for Nova PortalManager");

            SiCLanguageManager.CultureChanged += this.onCultureChanged;

            messageQueuePortalControlData.ProcessCommand += OnMessageQueueControlData_ProcessCommand;
            messageQueuePortalOrderData.ProcessCommand += OnMessageQueueOrderData_ProcessCommandAsync;
            messageQueuePortalReceiveOrderData.ProcessCommand +=OnMessageQueueReceiveOrderData_ProcessCommand;
            messageQueuePortalConfigurationData.ProcessCommand += OnMessageQueueConfigurationData_ProcessCommand;
            messageQueuePortalCommonContextData.ProcessCommand += OnMessageQueueCommonContextDataProcessCommand;
            messageQueuePortalLogoutData.ProcessCommand += OnMessageQueueLogoutData_ProcessCommand;
            messageQueuePortalChatData.ProcessCommand += OnMessageQueueChatData_ProcessCommand;
            messageQueuePortalCaseInfoData.ProcessCommand += OnMessageQueueCaseInfoData_ProcessCommand;

            messageQueuePortalUserContextData.ProcessCommand += OnMessageQueueUserContextDataProcessCommand;

            portalController.OnStepMenuAction += _portalController_OnStepMenuAction;
            portalController.OnSendControlResponse += _portalController_SendControlResponse;
            portalController.OnSendOrderResponse += _portalController_SendOrderResponse;
            portalController.OnSendReceiveOrderResponse += _portalController_SendReceiveOrderResponse;
            portalController.OnSendConfigurationResponse += _portalController_SendConfigurationResponse;
            portalController.OnSendReceiveOrderMessageResponse += _portalController_OnSendReceiveOrderMessageResponse;
            portalController.OnSendCommonContextDataResponse += _portalController_OnSendCommonContextDataResponse;
            portalController.OnSendCaseInfoResponse += _portalController_OnSendCaseInfoResponse;
            portalController.OnWorkIndicatorChanged += _portalController_OnWorkIndicatorChanged;
            portalController.OnShowMessageBox += _portalController_OnShowMessageBox;
            portalController.RequestVisibility += _portalController_OnRequestVisibilityAsync;
            portalController.StartClientInstance += _portalController_OnStartClientInstance;
            portalController.EditDockIcon += _portalController_OnEditDockIcon;
            portalController.UnreadMessages += _portalController_OnUnreadMessages;
            portalController.OnSendUserContextDataResponse += _portalController_OnSendUserContextDataResponse;
            portalController.OnSendUserLoggedOutMessage += _portalController_OnSendUserLoggedOutMessage;
            portalController.OnSendUserLoggedInMessage += _portalController_OnSendUserLoggedInMessage;
            portalController.OnSendCaseFileUploaded += _portalController_OnSendCaseFileUploaded;
            portalController.GetPortalConfigBool += _portalController_GetPortalConfigBool;
            portalController.GetPortalConfigInt += _portalController_GetPortalConfigInt;
            portalController.GetPortalConfigString += _portalController_GetPortalConfigString;
            portalController.SetPortalConfigBool += _portalController_SetPortalConfigBool;
            portalController.SetPortalConfigInt += _portalController_SetPortalConfigInt;
            portalController.SetPortalConfigString += _portalController_SetPortalConfigString;
            portalController.GetGuiControl += _portalController_GetGuiControl;
        }

        /// <summary>
        /// Culture changes are pushed to the client as freshly converted environment data.
        /// </summary>
        private void onCultureChanged(object sender, CultureChangeEventArgs e)
        {
            SiCPortalEnvironmentData enviroment = new SiCPortalEnvironmentData();
            SiCPortalDataConverter.Convert_EnvironmentToClient(enviroment);
            this.portalController.PassEnvironmentDataToClient(enviroment);
        }

        private void _portalController_OnSendUserLoggedInMessage(SiCPortalLoggedIn message)
        {
            var evemnt = message.bSuccess
                             ? SiEPortalLoginEvent.LOGIN_OK
                             : SiEPortalLoginEvent.LOGIN_FAILED;
            // The flag mirrors the last login result, so a failed login also marks the user as
            // logged out.
            IsUserLoggedIn = message.bSuccess;

            sendPortalClientLogin(evemnt, message.sErrorMessage, message.sCredentialsBlob);
        }

        private void sendPortalClientLogin(SiEPortalLoginEvent state, string errorMessage, string credentialsBlob)
        {
            SiSMessageWFAPortalLoggedInData data = new SiSMessageWFAPortalLoggedInData();
            data.m_ePortalLoginEvent = state;
            data.m_sErrorMessage = errorMessage;
            data.m_sCredentialsBlob = credentialsBlob;

            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalLoggedInLevel2(data));
            SiCLogger.Debug($"PortalLoggedInData sent to core: {state}, error: {errorMessage}");
            
        }

        private void _portalController_OnSendUserLoggedOutMessage(SiCPortalLoggedOut message)
        {
            var evemnt = message.bSuccess
                             ? SiEPortalLogoutEvent.LOGOUT_OK
                             : SiEPortalLogoutEvent.LOGOUT_FAILED;
            // A successful logout clears the flag. A failed logout sets it, so the user stays
            // marked as logged in.
            IsUserLoggedIn = !message.bSuccess;

            sendPortalClientLogout(evemnt, message.sErrorMessage);
        }

        private void sendPortalClientLogout(SiEPortalLogoutEvent state, string errorMessage)
        {
            SiSMessageWFAPortalLoggedOutData data = new SiSMessageWFAPortalLoggedOutData();
            data.m_ePortalLogoutEvent = state;
            data.m_sErrorMessage = errorMessage;

            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalLoggedOutLevel2(data));
            SiCLogger.Debug($"PortalLoggedOutData sent to core: {state}, error: {errorMessage}");
        }

        private void _portalController_OnSendCaseFileUploaded(SiePortalCaseFileUploadResult result, string errorMessage)
        {
            SiSMessageWFAPortalUploadEndedData message = new SiSMessageWFAPortalUploadEndedData();
            message.m_ePortalUploadEndedEvent = SiEPortalUploadEndedEvent.NONE;

            // Results other than Success and Error are posted as NONE.
            if (result == SiePortalCaseFileUploadResult.Success)
            {
                message.m_ePortalUploadEndedEvent = SiEPortalUploadEndedEvent.CASE_UPLOAD_SUCCESS;
            }
            else if (result == SiePortalCaseFileUploadResult.Error)
            {
                message.m_ePortalUploadEndedEvent = SiEPortalUploadEndedEvent.CASE_UPLOAD_FAILED;
            }

            message.m_sErrorMessage = errorMessage;

            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalUploadEndedLevel2(message));
            SiCLogger.Debug($"PortalUploadEndedEvent sent to core: {result}, error: {errorMessage}");
        }

        private void _portalController_OnEditDockIcon(bool? progressEnabled, double? progress, string desciption)
        {
            SiSMessageWFAPortalUpdateDockIconData message = new SiSMessageWFAPortalUpdateDockIconData();

            // Null arguments leave the message fields at their defaults. This lets the client
            // change progress, its enablement or the text independently.
            if (progress != null)
            {
                message.m_dProgress = (double)progress;
            }

            if (progressEnabled != null)
            {
                message.m_tsEnableProgress = progressEnabled;
            }

            if (desciption != null)
            {
                message.m_sDescription = desciption;
            }

            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalUpdateDockIconLevel2(message));
        }

        private void _portalController_OnUnreadMessages(int messageCount)
        {
            SiSMessageWFAPortalUpdateChatIconData message = new SiSMessageWFAPortalUpdateChatIconData();

                // The unchecked cast wraps negative counts; for example, -1 becomes 4294967295.
                message.m_uiMessageCount = (uint)messageCount;

            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalUpdateChatIconLevel2(message));
        }

        private void removeEvents()
        {
            SiCLogger.Debug("Removing Events for Nova PortalManager");

            SiCLanguageManager.CultureChanged -= this.onCultureChanged;

            messageQueuePortalControlData.ProcessCommand -= OnMessageQueueControlData_ProcessCommand;
            messageQueuePortalOrderData.ProcessCommand -= OnMessageQueueOrderData_ProcessCommandAsync;
            messageQueuePortalReceiveOrderData.ProcessCommand -= OnMessageQueueReceiveOrderData_ProcessCommand;
            messageQueuePortalConfigurationData.ProcessCommand -= OnMessageQueueConfigurationData_ProcessCommand;
            messageQueuePortalCommonContextData.ProcessCommand -= OnMessageQueueCommonContextDataProcessCommand;
            messageQueuePortalChatData.ProcessCommand -= OnMessageQueueChatData_ProcessCommand;
            messageQueuePortalCaseInfoData.ProcessCommand -= OnMessageQueueCaseInfoData_ProcessCommand;
            messageQueuePortalUserContextData.ProcessCommand -= OnMessageQueueUserContextDataProcessCommand;

            portalController.OnStepMenuAction -= _portalController_OnStepMenuAction;
            portalController.OnSendControlResponse -= _portalController_SendControlResponse;
            portalController.OnSendOrderResponse -= _portalController_SendOrderResponse;
            portalController.OnSendReceiveOrderResponse -= _portalController_SendReceiveOrderResponse;
            portalController.OnSendConfigurationResponse -= _portalController_SendConfigurationResponse;
            portalController.OnSendReceiveOrderMessageResponse -= _portalController_OnSendReceiveOrderMessageResponse;
            portalController.OnSendCommonContextDataResponse -= _portalController_OnSendCommonContextDataResponse;
            portalController.OnSendCaseInfoResponse -= _portalController_OnSendCaseInfoResponse;
            portalController.OnWorkIndicatorChanged -= _portalController_OnWorkIndicatorChanged;
            portalController.OnShowMessageBox -= _portalController_OnShowMessageBox;
            portalController.RequestVisibility -= _portalController_OnRequestVisibilityAsync;
            portalController.StartClientInstance -= _portalController_OnStartClientInstance;
            portalController.EditDockIcon -= _portalController_OnEditDockIcon;
            portalController.UnreadMessages -= _portalController_OnUnreadMessages;
            portalController.OnSendUserContextDataResponse -= _portalController_OnSendUserContextDataResponse;
            portalController.OnSendUserLoggedOutMessage -= _portalController_OnSendUserLoggedOutMessage;
            portalController.OnSendUserLoggedInMessage -= _portalController_OnSendUserLoggedInMessage;
            portalController.OnSendCaseFileUploaded -= _portalController_OnSendCaseFileUploaded;
            portalController.GetPortalConfigBool -= _portalController_GetPortalConfigBool;
            portalController.GetPortalConfigInt -= _portalController_GetPortalConfigInt;
            portalController.GetPortalConfigString -= _portalController_GetPortalConfigString;
            portalController.SetPortalConfigBool -= _portalController_SetPortalConfigBool;
            portalController.SetPortalConfigInt -= _portalController_SetPortalConfigInt;
            portalController.SetPortalConfigString -= _portalController_SetPortalConfigString;
            portalController.GetGuiControl -= _portalController_GetGuiControl;
        }

        /// <summary>
        /// Arrival handlers only log and enqueue. The work runs in the matching ProcessCommand
        /// handler.
        /// </summary>
        public void OnPortalOrderMessageArrived(SiSPortalComOrder data)
        {
            SiCLogger.Debug($"PortalOrderMessageArrived with File: {data.m_infoFile.m_sFileName}");
            messageQueuePortalOrderData.Enqueue(data);
        }

        private void onPortalChatMessageArrived(SiSMessageGUIPortalChatData data)
        {
            SiCLogger.Debug("PortalChatMessageArrived");
            messageQueuePortalChatData.Enqueue(data);
        }

        private void onPortalCaseInfoMessageArrived(SiSMessageGUIPortalCaseInfoData data)
        {
            SiCLogger.Debug("PortalCaseInfoMessageArrived");
            messageQueuePortalCaseInfoData.Enqueue(data);
        }

        public void OnPortalReceiveOrderMessageArrived(SiSPortalComReceiveOrder data)
        {
            SiCLogger.Debug($"PortalReceiveOrderMessageArrived with File: {data.m_infoFile}");
            messageQueuePortalReceiveOrderData.Enqueue(data);
        }

        public void OnPortalConfigurationMessageArrived(SiSPortalComConfiguration data)
        {
            SiCLogger.Debug("PortalConfigurationMessageArrived");
            messageQueuePortalConfigurationData.Enqueue(data);
        }

        public void OnPortalUserContextMessageArrived(SiSMessageGUIPortalUserContextData data)
        {
            SiCLogger.Debug($"PortalLabProfileMessageArrived with Mode {data.m_userContextDataType}");
            messageQueuePortalUserContextData.Enqueue(data);
        }

        public void OnPortalCommonContextMessageArrived(SiSMessageGUIPortalCommonContextData data)
        {
            SiCLogger.Debug($"PortalDateTimeMessageArrived with Mode: {data.m_commonContext.m_eDataType} and Data: {data.m_commonContext.m_sDataJso}");
            messageQueuePortalCommonContextData.Enqueue(data);
        }

        private void OnPortalLogoutMessageArrived(SiSMessageGUIPortalLogoutData data)
        {
            SiCLogger.Debug($"PortalLogoutMessage arrived: {data}");
            messageQueuePortalLogoutData.Enqueue(data);
        }

        private void _portalController_SendControlResponse(SiEPortalControlMessage msg, string portalClientId)
        {
            // While the core is building a 3D model preview, it first gets
            // PORTAL_RECEIVE_ORDER_STOP_3DMODEL and only then the control response. guiState
            // itself is not changed here.
            if (guiState == GuiState.Preview3DModel)
            {
                //f you stop an order during 3d review mode
                sendPortalReceiveOrderResponse(SiEPortalReceiveOrderEvent.PORTAL_RECEIVE_ORDER_STOP_3DMODEL, portalClientId);
            }

            SiCLogger.Debug($"ControlResponse sent to core: {msg}");
            sendPortalControlResponse(SiCPortalDataConverter.Convert(msg), portalClientId);
        }

        private void _portalController_SendOrderResponse(SiEPortalOrderMessage msg, string portalClientId)
        {
            SiCLogger.Debug($"OrderResponse sent to core: {msg.ToString()}");
            sendPortalOrderResponse(SiCPortalDataConverter.Convert(msg), portalClientId);
        }

        private void _portalController_SendReceiveOrderResponse(SiEPortalReceiveOrderMessage msg, string portalClientId)
        {
            SiCLogger.Debug($"ReceiveOrderResponse sent to core: {msg.ToString()}");
            sendPortalReceiveOrderResponse(SiCPortalDataConverter.Convert(msg), portalClientId);
        }

        private void _portalController_SendConfigurationResponse(SiEPortalConfigurationMessage msg, string portalClientId)
        {
            SiCLogger.Debug($"ConfigurationResponse sent: {msg.ToString()}");
            sendPortalConfigurationResponse(SiCPortalDataConverter.Convert(msg), portalClientId);
        }

        private void _portalController_OnSendUserContextDataResponse(SiEPortalUserContextMessage msg, SiCPortalUserContextData data)
        {
            sendUserContextDataResponse(msg, data);
        }

        private void _portalController_OnSendReceiveOrderMessageResponse(SiEPortalReceiveOrderMessage message, string portalClientId, string fileName, string orderNumber)
        {
            sendPortalReceiveOrderResponse(SiCPortalDataConverter.Convert(message), portalClientId, fileName, orderNumber);
        }

        private void _portalController_OnSendCommonContextDataResponse(SiEPortalCommonContextMessage msg, SiCPortalCommonContextData data)
        {
            sendPortalCommonContextResponse(msg, data);
        }

        private void _portalController_OnSendCaseInfoResponse(SiEPortalCaseInfoMessage msg, string portalClientId)
        {
            SiCLogger.Debug($"CaseInfoResponse sent: {msg.ToString()}");
            sendPortalCaseInfoResponse(SiCPortalDataConverter.Convert(msg), portalClientId);
        }

        private void _portalController_OnWorkIndicatorChanged(SiCPortalWorkIndicatorMsgData data)
        {
            try
            {
                SWorkIndicatorMsgData message = new SWorkIndicatorMsgData();
                SiCPortalDataConverter.Convert_WorkIndicatorMsgToCerec(data, message);
                // Conversion or display failures are logged as warnings and are not passed back to
                // the controller.
                SiCAPIWorkIndicatorManager.Instance.ShowOrHideWorkIndicator(message);
            }
            catch (Exception e)
            {
                SiCLogger.Warning("Exception occured in WorkIndicator: {0}", e.ToString());
            }
        }

        private void _portalController_OnStartClientInstance()
        {
            SiSProductInfo product = (Application.Current?.MainWindow as SiCCommonMainWindow)?.ApiHandler.GetProductInfo();

            SiSMessageWFASelectionListData wfaMsgSelectionList = new SiSMessageWFASelectionListData();
            SiSDockIconPresenter dockIconPresenter = new SiSDockIconPresenter();
            // OrthoAnalyzer uses the Manager dock icon and every other product uses the Cerec one.
            // product must not be null here, since eProduct is read from it directly.
            dockIconPresenter.m_eDockIcon = product.eProduct == EProduct.OrthoAnalyzer ? SiEDockIcon.Manager : SiEDockIcon.Cerec;
            wfaMsgSelectionList.m_DockIconPresenter = dockIconPresenter;
            wfaMsgSelectionList.selectionClickType = SiESelectionClickType.NORMAL;
            wfaMsgSelectionList.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.DockIconPresenter_Clients);

            SiCSelectionListManager.Instance.Send(wfaMsgSelectionList);
        }

        private async Task _portalController_OnRequestVisibilityAsync(SiEPortalVisibilityMode visibilityMode, SiEPortalClientType clientType)
        {
            SiCLogger.Info($"Setting Visibility from Client {clientType.ToString()}, to {visibilityMode.ToString()}");
            switch (clientType)
            {
                case SiEPortalClientType.PROFILE_CLIENT:
                case SiEPortalClientType.DIRECT_ORDER_CLIENT:
                case SiEPortalClientType.SERVICE_ORDER_CLIENT:
                case SiEPortalClientType.JALROTRA_ECLIPSE:
                    // PROFILE, DIRECT_ORDER, SERVICE_ORDER and JALROTRA_ECLIPSE share one overlay
                    // grid. Showing any of them adds that same control to the configuration layer
                    // once.
                    if (visibilityMode == SiEPortalVisibilityMode.Show)
                    {
                        // transfer environment data to client app
                        SiCPortalEnvironmentData environmentData = new SiCPortalEnvironmentData();
                        SiCPortalDataConverter.Convert_EnvironmentToClient(environmentData);
                        this.portalController.PassEnvironmentDataToClient(environmentData);

                        // Reset StepMenu Parameter to standard if portalclient was deactivated during session
                        if (stepMenuProxy.IsEnabled)
                        {
                            stepMenuProxy.GuiElementKey = new SiCStepMenuPositionKey(new SiCMenuKey(SiEMenuTarget.Guis_SecondaryStepmenu));
                        }

                        // The chat icon is set only when the overlay was not already present. A
                        // repeated Show keeps the earlier icon state.
                        if (!SiCConfigurationLayerManager.Instance.Items.Contains(this.getMainPortalGuiControl()))
                        {
                            SiCConfigurationLayerManager.Instance.Items.Add(this.getMainPortalGuiControl());

                            if (IsUserLoggedIn) //do not activate chaticon when client is not logged in
                            {
                                if (clientType != SiEPortalClientType.PROFILE_CLIENT) // dont activate chaticon when profile client is actvie always only activate on orderclients!!!
                                {
                                    PortalChatIconController(true);
                                }
                                else
                                {
                                    PortalChatIconController(false);
                                }
                            }
                            else
                            {
                                PortalChatIconController(false);
                            }
                        }
                        // With this option, only the currently selected dock icon stays enabled
                        // while a portal client is shown.
                        if (SiCConfigurationManager.Instance.Configuration.DockIconPresenterConfiguration.DisableOnActivePortalClient)
                        {
                            foreach (SiISelectionListItem item in Controls.SelectionList.DockIconPresenter.SiCDockIconPresenterModel.Instance.Items)
                            {
                                item.IsEnabled = item.IsSelected;
                            }
                        }
                    }
                    else
                    {
                        if (SiCConfigurationLayerManager.Instance.Items.Contains(this.getMainPortalGuiControl()))
                        {
                            SiCConfigurationLayerManager.Instance.Items.Remove(this.getMainPortalGuiControl());
                            // Hiding an overlay client always re-enables the chat icon, whatever
                            // the login state.
                            PortalChatIconController(true);
                        }
                    }

                    break;
                case SiEPortalClientType.CHAT_CLIENT:
                    if (visibilityMode == SiEPortalVisibilityMode.Show)
                    {
                        // The Contains checks make Show and Hide idempotent. The client is told
                        // only when the overlay actually changes.
                        if (!SiCAdornerLayerItemsManager.Instance.Contains(this.getMainChatGuiControl()))
                        {
                            SiCAdornerLayerItemsManager.Instance.Add(this.getMainChatGuiControl());
                            // Setting this also updates the context bar through the property
                            // change callback.
                            this.IsPortalChatVisible = true;

                            this.portalController.PassVisibilityToClient(SiEPortalVisibilityMode.Show, SiEPortalClientType.CHAT_CLIENT);
                        }
                    }
                    else
                    {
                        if (SiCAdornerLayerItemsManager.Instance.Contains(this.getMainChatGuiControl()))
                        {
                            SiCAdornerLayerItemsManager.Instance.Remove(this.getMainChatGuiControl());
                            this.IsPortalChatVisible = false;

                            this.portalController.PassVisibilityToClient(SiEPortalVisibilityMode.Hide, SiEPortalClientType.CHAT_CLIENT);
                        }
                    }
                    break;
            }
        }
        private void _portalController_OnShowMessageBox(SiSPortalMessageBoxData msgData, Delegate returnMessageResult)
        {
            try
            {

                SiSMessageBoxData messageData = new SiSMessageBoxData();
                SiCPortalDataConverter.ConvertMessageCerecToClient(messageData, msgData);

                SiCMessageBoxWindow.Show(null, messageData, IntPtr.Zero, false, null);

                // The callback receives the converted result as its only argument through
                // DynamicInvoke. A signature mismatch throws and is logged by the catch below.
                if (returnMessageResult != null)
                {
                    SiCPortalDataConverter.ConvertMessageClientToCerec(msgData, messageData);
                    returnMessageResult.DynamicInvoke(msgData);
                }
                else
                {
                    SiCLogger.Warning($"Problem occured showing nova messagebox");
                }
            }
            catch (Exception e)
            {
                SiCLogger.Warning("Exception occured showing nova messagebox: {0}", e.ToString());
            }
        }

        private void _portalController_SetPortalConfigString(SiEPortalConfigScope scope, string key, string value)
        {
            SiCPortalConfigurationManager.Instance.SetConfigString(scope, key, value);
        }

        private void _portalController_SetPortalConfigInt(SiEPortalConfigScope scope, string key, int value)
        {
            SiCPortalConfigurationManager.Instance.SetConfigInt(scope, key, value);
        }

        private void _portalController_SetPortalConfigBool(SiEPortalConfigScope scope, string key, bool value)
        {
            SiCPortalConfigurationManager.Instance.SetConfigBool(scope, key, value);
        }

        private string _portalController_GetPortalConfigString(SiEPortalConfigScope scope, string key, string defaultValue)
        {
            return SiCPortalConfigurationManager.Instance.GetConfigString(scope, key, defaultValue);
        }

        private int _portalController_GetPortalConfigInt(SiEPortalConfigScope scope, string key, int defaultValue)
        {
            return SiCPortalConfigurationManager.Instance.GetConfigInt(scope, key, defaultValue);
        }

        private bool _portalController_GetPortalConfigBool(SiEPortalConfigScope scope, string key, bool defaultValue)
        {
            return SiCPortalConfigurationManager.Instance.GetConfigBool(scope, key, defaultValue);
        }

        /// <summary>
        /// In an async void handler, an exception is raised on the captured synchronization context
        /// rather than returned to the queue. That includes the ArgumentOutOfRangeException for an
        /// unknown type.
        /// </summary>
        protected async void OnMessageQueueUserContextDataProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIPortalUserContextData> args)
        {
            if (args.Data != null)
            {
                switch (args.Data.m_userContextDataType)
                {
                    case VelleVan.Consts.SiEPortalUserContextDataType.NONE:
                        break;
                    case VelleVan.Consts.SiEPortalUserContextDataType.USER_CONTEXT:
                        await this.portalController.SendUserContextAsync(SiCommonPortalInterface.SiEPortalUserContextDataType.USER_CONTEXT);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        protected async void OnMessageQueueControlData_ProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIPortalControlData> args)
        {
            SiSMessageGUIPortalControlData data = args.Data;
            if (data == null)
            {
                return;
            }

            // An empty download folder is replaced by the ConnectPortal subfolder next to the
            // executing assembly. So is one equal to the ignore template in any letter case. The
            // folder must not be null, since ToLower is called on it in every case.
            if(data.m_infoConfigGui.m_sDownloadFolderAssembly == string.Empty | data.m_infoConfigGui.m_sDownloadFolderAssembly.ToLower() == SiSStringTemplates.GetIgnore())
            {
                data.m_infoConfigGui.m_sDownloadFolderAssembly = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ConnectPortal";
            }

            String portalClientId = args.Data.sPortalClientId;
            switch (args.Data.eMsgAction)
            {
                case SiEMessageAction.NONE:
                case SiEMessageAction.INIT:
                    SiEPortalControlMessage controlMessage = await initPortalClientAsync(args.Data);
                    sendPortalControlResponse(controlMessage, portalClientId);
                    break;
                case SiEMessageAction.DELETE:
                    SiCPortalControlData controlDataDelete = new SiCPortalControlData();
                    SiCPortalDataConverter.ConvertControlDataCerecToClient(data, controlDataDelete);

                    // There are three delete modes. DELETE_ALL_CLIENTS removes every client.
                    // m_isRequestToDelete only asks whether the client can be deleted and answers
                    // DELETE_IN_PROGRESS on yes. Otherwise the single client is deleted.
                    if (args.Data.m_infoConfigGui.m_ePortalManagerSessionType == SiEPortalManagerSessionType.DELETE_ALL_CLIENTS)
                    {
                        SiEPortalControlEvent controlEvent = await portalController.DeleteAllClientsAsync(controlDataDelete) == false
                                                                 ? SiEPortalControlEvent.DELETE_FAILED
                                                                 : SiEPortalControlEvent.DELETE_OK;
                        sendPortalControlResponse(controlEvent, portalClientId);
                    }
                    else if (args.Data.m_isRequestToDelete)
                    {
                        SiEPortalControlEvent controlEvent = await portalController.CanClientBeDeletedAsync(controlDataDelete) == false
                                                                 ? SiEPortalControlEvent.DELETE_FAILED
                                                                 : SiEPortalControlEvent.DELETE_IN_PROGRESS;
                        sendPortalControlResponse(controlEvent, portalClientId);
                    }
                    else
                    {
                        SiEPortalControlEvent controlEvent = await portalController.DeleteClientAsync(controlDataDelete) == false
                                                                 ? SiEPortalControlEvent.DELETE_FAILED
                                                                 : SiEPortalControlEvent.DELETE_OK;
                        sendPortalControlResponse(controlEvent, portalClientId);
                        // The step menu is dropped after a single-client delete whatever the
                        // delete result, except for profile and chat sessions.
                        if (data.m_infoConfigGui.m_ePortalManagerSessionType != SiEPortalManagerSessionType.PROFILE &&
                            data.m_infoConfigGui.m_ePortalManagerSessionType != SiEPortalManagerSessionType.CHAT)
                        {// Reset Show after delete only for order clients
                            removeStepMenu();
                        }
                    }
                    break;

                case SiEMessageAction.CONFIG:
                    // While a 3D model preview hides the client, CONFIG messages are dropped
                    // rather than queued for later.
                    if (guiState != GuiState.Visible)
                    {
                        return;
                    }
                    await updatePortalControllerAsync(args.Data);
                    break;
            }           
        }

        protected async void OnMessageQueueOrderData_ProcessCommandAsync(object sender, SiCHandledEventArgs<SiSPortalComOrder> args)
        {
            await _portalController_SendOrderAsync(args.Data, args.Data.sPortalClientId);
        }

        protected async void OnMessageQueueChatData_ProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIPortalChatData> args)
        {
            if (args.Data != null)
            {
                // The payload only triggers the call; the chat entry point is always given null.
                await portalController.SendChatEntryPointAsync(null);
            }
        }

        protected void OnMessageQueueCaseInfoData_ProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIPortalCaseInfoData> args)
        {
            if (args.Data != null)
            {
                SiCPortalCaseInfoData caseInfo = new SiCPortalCaseInfoData
                {
                    Ordernumber = args.Data.m_sOrdernumber.m_sOrdernumber
                };
                portalController.SendCaseInfo(caseInfo);
            }
        }

        protected async void OnMessageQueueConfigurationData_ProcessCommand(object sender, SiCHandledEventArgs<SiSPortalComConfiguration> args)
        {
            if (args.Data != null)
            {
                // An empty entry is sent. FINISHED is posted to the core only after the client
                // call has completed.
                SiEPortalConfigurationEntry entry = new SiEPortalConfigurationEntry();

                await portalController.SendConfigurationEntryPointAsync(entry);

                sendPortalConfigurationResponse(SiEPortalConfigurationEvent.PORTAL_CONFIGURATION_FINISHED, args.Data.sPortalClientId);
            }
        }

        protected void OnMessageQueueCommonContextDataProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIPortalCommonContextData> args)
        {
            if (args.Data != null)
            {
                switch (args.Data.m_commonContext.m_eDataType)
                {
                    case VelleVan.Consts.SiEPortalCommonContextDataType.NONE:
                        break;
                    case VelleVan.Consts.SiEPortalCommonContextDataType.CURRENT_DATETIME:
                        this.portalController.DoSendCommonContextData(SiCommonPortalInterface.SiEPortalCommonContextDataType.CURRENT_DATETIME, args.Data.m_commonContext.m_sDataJso);
                        break;
                    case VelleVan.Consts.SiEPortalCommonContextDataType.SESSION_SETTINGS:
                        this.portalController.DoSendCommonContextData(SiCommonPortalInterface.SiEPortalCommonContextDataType.SESSION_SETTINGS, args.Data.m_commonContext.m_sDataJso);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        protected async void OnMessageQueueLogoutData_ProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIPortalLogoutData> args)
        {
            if (args.Data != null)
            {
                // Once all clients are logged out, the chat is marked hidden, which also updates
                // the context bar.
                await portalController.LogoutAllClientsAsync();
                IsPortalChatVisible = false;
            }
        }
        /// <summary>
        /// This is the 3D model preview state machine. InProcess hides the service order client and
        /// enters Preview3DModel. OK is acted on only in that state and returns to Visible. Failed
        /// and HideFailed return to Visible and show a message, and None delivers straight to the
        /// client. args.Data must not be null, because the switch reads it without a check.
        /// </summary>
        protected async void OnMessageQueueReceiveOrderData_ProcessCommand(object sender, SiCHandledEventArgs<SiSPortalComReceiveOrder> args)
        {
            switch (args.Data.m_eOrderRequest)
            {
                case VelleVan.Consts.SiEPortal3DModelStatus.Failed:
                    guiState = GuiState.Visible;
                    portalController.PassVisibilityToClient(SiEPortalVisibilityMode.Show, SiEPortalClientType.SERVICE_ORDER_CLIENT);

                    SiSMessageBoxData messageBoxData = new SiSMessageBoxData();
                    messageBoxData.sCaption = SiCLanguageManager.TranslateString("IDS_Attention", "");
                    messageBoxData.sText = SiCLanguageManager.TranslateString("IDS_PortalPreview3DModelFailed", "");
                    SiCMessageBoxWindow.Show(null, messageBoxData, IntPtr.Zero, false, null);

                    SiCPortalReceiveOrder receiveOrderData = new SiCPortalReceiveOrder();
                    SiCPortalDataConverter.ConvertReceiveOrderCerecToClient(args.Data, receiveOrderData);
                    await portalController.DoSendReceiveOrderAsync(receiveOrderData);

                    break;
                case VelleVan.Consts.SiEPortal3DModelStatus.InProcess:
                    // Set before the client is hidden, so a control response that arrives from now
                    // on is preceded by the stop-3D-model event.
                    guiState = GuiState.Preview3DModel;
                    portalController.PassVisibilityToClient(SiEPortalVisibilityMode.Hide, SiEPortalClientType.SERVICE_ORDER_CLIENT);

                    SiCPortalReceiveOrder receiveOrderPreviewData = new SiCPortalReceiveOrder();
                    SiCPortalDataConverter.ConvertReceiveOrderCerecToClient(args.Data, receiveOrderPreviewData);
                    await portalController.DoSendReceiveOrderAsync(receiveOrderPreviewData);

                    break;
                case VelleVan.Consts.SiEPortal3DModelStatus.OK:
                    // An OK that arrives outside a preview is ignored, so a late or repeated OK
                    // never re-shows the client or reaches the controller.
                    if (guiState == GuiState.Preview3DModel)
                    {
                        SiCPortalReceiveOrder receiveOrderResultData = new SiCPortalReceiveOrder();
                        SiCPortalDataConverter.ConvertReceiveOrderCerecToClient(args.Data, receiveOrderResultData);

                        if (receiveOrderResultData != null && receiveOrderResultData.m_eOrderRequest != SiCommonPortalInterface.SiEPortal3DModelStatus.None)
                        {
                            await portalController.Preview3DModelStatusChangedAsync(receiveOrderResultData.m_eOrderRequest);
                        }

                        guiState = GuiState.Visible;
                        portalController.PassVisibilityToClient(SiEPortalVisibilityMode.Show, SiEPortalClientType.SERVICE_ORDER_CLIENT);
                    }

                    break;
                case VelleVan.Consts.SiEPortal3DModelStatus.HideFailed:
                    guiState = GuiState.Visible;
                    portalController.PassVisibilityToClient(SiEPortalVisibilityMode.Show, SiEPortalClientType.SERVICE_ORDER_CLIENT);

                    SiSMessageBoxData messageBoxHideData = new SiSMessageBoxData();
                    messageBoxHideData.sCaption = SiCLanguageManager.TranslateString("IDS_Attention", "");
                    messageBoxHideData.sText = SiCLanguageManager.TranslateString("IDS_PortalHide3DModelFailed", "");
                    SiCMessageBoxWindow.Show(null, messageBoxHideData, IntPtr.Zero, false, null);

                    break;
                case VelleVan.Consts.SiEPortal3DModelStatus.None:
                    //when no 3d model deliver to client direct
                    SiCPortalReceiveOrder receiveOrderStandardData = new SiCPortalReceiveOrder();
                    SiCPortalDataConverter.ConvertReceiveOrderCerecToClient(args.Data, receiveOrderStandardData);
                    await portalController.DoSendReceiveOrderAsync(receiveOrderStandardData);

                    guiState = GuiState.Visible;
                    
                    // RECEIVE_ORDER_OK is reported to the core only after DoSendReceiveOrderAsync
                    // has completed.
                    _portalController_SendReceiveOrder(args.Data, args.Data.sPortalClientId);
                    break;
            }
        }

        private async Task<SiEPortalControlMessage> initPortalClientAsync(SiSMessageGUIPortalControlData data)
        {
            // Each INIT re-arms the forwarding of exactly one order response. From here on, the
            // first CreateOrderAsync result is posted to the core and later ones are not.
            isOrderSentToCore = false;

            if (!isPortalControllerInitialized)
            {
                isPortalControllerInitialized = true;
            }
            SiCPortalEnvironmentData environmentData = new SiCPortalEnvironmentData();
            SiCPortalDataConverter.Convert_EnvironmentToClient(environmentData);

            savedControlData = new SiCPortalControlData();
            SiCPortalDataConverter.ConvertControlDataCerecToClient(data, savedControlData);

            SiEPortalControlMessage controlResult = SiEPortalControlMessage.NONE;


            // The interface is locked with the Own flag while the client loads, and switched to
            // Prog afterwards on both success and failure. MainWindow must be a
            // SiCCommonMainWindow, because win is dereferenced without a check.
            SiSLockInterfaceData newUILock = new SiSLockInterfaceData();
            newUILock.eID = ELockInterfaceID.Connect;

            newUILock.eFlags = ELockInterfaceFlags.Own;

            SiCCommonMainWindow win = Application.Current.MainWindow as SiCCommonMainWindow;
            win.UiLock = newUILock;

            try
            {
                // Dispatcher.Invoke blocks until the delegate returns, and an async lambda returns
                // at its first await. Initialize is synchronous and runs before that await, so
                // controlResult is already set when Invoke returns. The chat visibility toggle
                // that follows the await may still be running at that point.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(async () =>
                {
                    switch (data.m_infoConfigGui.m_ePortalManagerSessionType)
                    {
                        case SiEPortalManagerSessionType.CHAT:
                            controlResult = portalController.Initialize(savedControlData, environmentData, getMainChatGuiControl());
                            // For a chat session, INIT toggles the chat overlay. A visible chat is
                            // hidden and a hidden chat is shown.
                            await _portalController_OnRequestVisibilityAsync(IsPortalChatVisible ? SiEPortalVisibilityMode.Hide : SiEPortalVisibilityMode.Show, SiEPortalClientType.CHAT_CLIENT);
                            break;
                        default:
                            controlResult = portalController.Initialize(savedControlData, environmentData, getMainPortalGuiControl());
                            break;
                    }

                    return;
                }));
            }
            catch (Exception)
            {
            }
            

            win.UiLock = new SiSLockInterfaceData { eID = ELockInterfaceID.Connect, eFlags = ELockInterfaceFlags.Prog };

            // Any result other than LOAD_DLL_SUCCESS, LOAD_DLL_FAILED or LOAD_DLL_NOT_FOUND
            // reaches the inner default and throws ArgumentOutOfRangeException. That includes
            // NONE, which controlResult keeps if Invoke threw.
            switch (controlResult)
                {
                case SiEPortalControlMessage.LOAD_DLL_SUCCESS:
                    break;
                default:
                    string errorMessage;
                        switch (controlResult)
                        {
                            case SiEPortalControlMessage.LOAD_DLL_FAILED:
                            errorMessage = SiCLanguageManager.TranslateString("IDS_ErrorDLL", "") + " "
                                           + savedControlData.m_infoConfigGui.m_sDownloadFolderAssembly + @"\Evvovik.PortalClient.dll";
                            break;
                        case SiEPortalControlMessage.LOAD_DLL_NOT_FOUND:
                            errorMessage = SiCLanguageManager.TranslateString("IDS_ErrorDLLnotfound", "") + " " 
                                           + savedControlData.m_infoConfigGui.m_sDownloadFolderAssembly + @"\Evvovik.PortalClient.dll";
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }

                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                        SiSMessageBoxData messageData = new SiSMessageBoxData();
                        messageData.sCaption = SiCLanguageManager.TranslateString("IDS_Attention", "");
                        messageData.sText = errorMessage;
                        SiCMessageBoxWindow.Show(null, messageData, IntPtr.Zero, false, null);
                        // On a load failure the core gets CLOSE_APPLICATION_REQUEST here. The INIT
                        // caller then also posts the returned load result, so one INIT produces
                        // two control responses.
                        sendPortalControlResponse(SiEPortalControlMessage.CLOSE_APPLICATION_REQUEST, data.sPortalClientId);
                        return (controlResult);
                    }

                    break;
            }
            return (controlResult);
        }

        private SiEPortalControlMessage removeStepMenu()
        {
            stepMenuProxy.Items.Clear();
            SiCStepMenuManager.Instance.StepMenus.Remove(stepMenuProxy);

            return SiEPortalControlMessage.DELETE_OK;
        }

        private void _portalController_OnStepMenuAction(SiCPortalStepMenuItem item)
        {
            SiEMenuItemFunction sfunc = SiCPortalDataConverter.ConvertStepmenuClientToCerec(item.Type);
            switch (item.DoAction)
            {
                // Each ADD_OR_CHANGE appends a new item proxy. UPDATEDATADATA later changes
                // whichever item GetItem returns for the function. The step menu is registered
                // with the manager on the first add.
                case SiEPortalStepMenuItemAction.ADD_OR_CHANGE:
                {
                    if (!SiCStepMenuManager.Instance.StepMenus.Contains(stepMenuProxy))
                    {
                        SiCStepMenuManager.Instance.StepMenus.Add(stepMenuProxy);
                    }

                    SiCStepMenuItemProxy<SiEMenuItemFunction> cimi = new SiCStepMenuItemProxy<SiEMenuItemFunction>(SiCPortalDataConverter.ConvertStepmenuClientToCerec(item.Type),SiEMenuItemFunction.PORTAL_FUNCTION_ITEM,  SiEStatebarStates.Grey);

                    SiCPortalStepMenuCommand scom = new SiCPortalStepMenuCommand();
                    scom.Type = item.Type;
                    scom.IsSelectable = item.IsSelectable;
                    scom.ExecuteAsyncCommand += scom_ExecuteCommandAsync;

                    // A non-empty Text wins over Data as the displayed value.
                    cimi.Data = String.IsNullOrEmpty(item.Text) ? item.Data : item.Text;
                    cimi.ConfirmCancelText = item.CancelText;
                    cimi.ConfirmOkText = item.OkText;
                    cimi.ImageOrBrush = item.ImageBrush;
                    cimi.Group = item.Group;

                    // Flags the client leaves null keep the proxy's defaults, both here and on
                    // update.
                    if (item.IsStatebarVisible != null)
                    {
                        cimi.IsStatebarVisible = item.IsStatebarVisible.Value;
                    }
                    if (item.IsEnabled != null)
                    {
                        cimi.IsEnabled = item.IsEnabled.Value;
                    }
                    if (item.IsOptional != null)
                    {
                        cimi.IsOptional = item.IsOptional.Value;
                    }
                    if (item.IsSelected != null)
                    {
                        cimi.IsSelected = item.IsSelected.Value;
                    }
                    if (item.IsDone != null)
                    {
                        cimi.IsDone = item.IsDone.Value;
                    }
                    if (item.IsVisible != null)
                    {
                        cimi.IsVisible = item.IsVisible.Value;
                    }
                    if (item.IsConfirmVisible != null)
                    {
                        cimi.IsConfirmVisible = item.IsConfirmVisible.Value;
                    }
                    if (item.IsConfirmOkEnabled != null)
                    {
                        cimi.IsConfirmOkEnabled = item.IsConfirmOkEnabled.Value;
                    }
                    if (item.IsConfirmCancelEnabled != null)
                    {
                        cimi.IsConfirmCancelEnabled = item.IsConfirmCancelEnabled.Value;
                    }
                    // OK and cancel commands go through the same handler as selection, each with
                    // its own function taken from the client's value. Only the selection command
                    // is registered with the context bar.
                    if (item.OkCommand != null)
                    {
                        SiCPortalStepMenuCommand scomOk = new SiCPortalStepMenuCommand();
                        scomOk.Type = (SiEPortalStepMenuItemFunction)item.OkCommand;
                        scomOk.ExecuteAsyncCommand += scom_ExecuteCommandAsync;

                        cimi.OkCommand = scomOk;
                    }
                    if (item.CancelCommand != null)
                    {
                        SiCPortalStepMenuCommand scomCancel = new SiCPortalStepMenuCommand();
                        scomCancel.Type = (SiEPortalStepMenuItemFunction)item.CancelCommand;
                        scomCancel.ExecuteAsyncCommand += scom_ExecuteCommandAsync;

                        cimi.CancelCommand = scomCancel;
                    }
                    
                    cimi.SelectedCommand = scom;
                   
                    stepMenuProxy.Items.Add(cimi);

                    //register in context bar if available 
                    if (SiCContextBarManager.IsContextBarFunction(cimi.MenuItemFunction))
                    {
                        SiCContextBarManager.Instance.RegisterOption(cimi.MenuItemFunction, cimi.SelectedCommand);
                    }
                    break;
                }
                case SiEPortalStepMenuItemAction.UPDATEDATADATA:
                {
                    SiCStepMenuItemProxy<SiEMenuItemFunction> cimi = stepMenuProxy.GetItem(sfunc);
                    if (cimi != null)
                    {
                        if (item.IsStatebarVisible != null)
                        {
                            cimi.IsStatebarVisible = item.IsStatebarVisible.Value;
                        }
                        if (item.IsEnabled != null)
                        {
                            cimi.IsEnabled = item.IsEnabled.Value;
                        }
                        if (item.IsOptional != null)
                        {
                            cimi.IsOptional = item.IsOptional.Value;
                        }
                        if (item.IsSelected != null)
                        {
                            cimi.IsSelected = item.IsSelected.Value;
                        }
                        if (item.IsDone != null)
                        {
                            cimi.IsDone = item.IsDone.Value;
                        }
                        if (item.IsVisible != null)
                        {
                            cimi.IsVisible = item.IsVisible.Value;
                        }
                        if (item.IsConfirmVisible != null)
                        {
                            cimi.IsConfirmVisible = item.IsConfirmVisible.Value;
                        }
                        if (item.IsConfirmOkEnabled != null)
                        {
                            cimi.IsConfirmOkEnabled = item.IsConfirmOkEnabled.Value;
                        }
                        if (item.IsConfirmCancelEnabled != null)
                        {
                            cimi.IsConfirmCancelEnabled = item.IsConfirmCancelEnabled.Value;
                        }
                        var data = (String.IsNullOrEmpty(item.Text) ? item.Data : item.Text);
                        if (data != null)
                        {
                            cimi.Data = data;
                        }
                        // NumData is set only when Data is a boxed double. Other numeric types
                        // leave it unchanged.
                        if (item.Data != null && item.Data is double)
                        {
                            cimi.NumData = (double) item.Data;
                        }

                        if (item.OkCommand != null)
                        {

                            SiCPortalStepMenuCommand scomOk = new SiCPortalStepMenuCommand();
                            scomOk.Type = (SiEPortalStepMenuItemFunction)item.OkCommand;
                            scomOk.IsSelectable = item.IsSelectable;
                            scomOk.ExecuteAsyncCommand += scom_ExecuteCommandAsync;

                            cimi.OkCommand = scomOk;

                        }
                        if (item.CancelCommand != null)
                        {
                            SiCPortalStepMenuCommand scomCancel = new SiCPortalStepMenuCommand();
                            scomCancel.Type = (SiEPortalStepMenuItemFunction)item.CancelCommand;
                            scomCancel.IsSelectable = item.IsSelectable;
                            scomCancel.ExecuteAsyncCommand += scom_ExecuteCommandAsync;

                            cimi.CancelCommand = scomCancel;
                        }
                        //register or unregister at context bar -> for context update
                        if (SiCContextBarManager.IsContextBarFunction(cimi.MenuItemFunction))
                        {
                            if (cimi.IsEnabled)
                            {
                                SiCContextBarManager.Instance.RegisterOption(cimi.MenuItemFunction, cimi.SelectedCommand);
                            } else {
                                SiCContextBarManager.Instance.UnregisterOption(cimi.MenuItemFunction, cimi.SelectedCommand);
                            }
                            
                        }
                    }
                    break;
                }
                case SiEPortalStepMenuItemAction.REMOVE:
                {
                    // Removing a profile client's step menu re-enables the chat icon, which was
                    // disabled while the profile client was shown.
                    if (PortalClientType == SiEPortalClientType.PROFILE_CLIENT)
                    {
                        PortalChatIconController(true);
                    }

                    // Options are unregistered before Items.Clear, because the items are needed to
                    // find them.
                    foreach (var cmpsmi in stepMenuProxy.Items)
                    {
                        if (SiCContextBarManager.IsContextBarFunction(cmpsmi.MenuItemFunction))
                        {
                            SiCContextBarManager.Instance.UnregisterOption(cmpsmi.MenuItemFunction, cmpsmi.SelectedCommand);
                        }
                    }

                    stepMenuProxy.Items.Clear();

                    if (SiCStepMenuManager.Instance.StepMenus.Contains(stepMenuProxy))
                    {
                        SiCStepMenuManager.Instance.StepMenus.Remove(stepMenuProxy);
                    }
                    break;
                }
            }
        }

    private async Task scom_ExecuteCommandAsync(SiEPortalStepMenuItemFunction obj, bool? isSelectable)
    {
      SiEMenuItemFunction sfunc = SiCPortalDataConverter.ConvertStepmenuClientToCerec(obj);

      // These are the selection rules. With isSelectable true the item becomes exclusive: every
      // item is cleared, then this one is selected. With null it is selected without clearing the
      // others. With false the selection stays as it was.
      if (isSelectable != null && (bool)isSelectable)
      {
        foreach (var item in stepMenuProxy.Items)
        {
          item.IsSelected = false;
        }
      }

      SiCStepMenuItemProxy<SiEMenuItemFunction> cimi = stepMenuProxy.GetItem(sfunc);
      // An item already selected, with isSelectable true, is cleared by the loop above and then
      // selected again here, so it stays selected. GetItem returns null when no item for the
      // function was added; the client function is still called in that case.
      if (cimi != null && !cimi.IsSelected)
      {
        if (isSelectable != null)
        {
          if((bool) isSelectable)
          {
            cimi.IsSelected = true;
          }
        }
        else
        {
          cimi.IsSelected = true;
        }
      }

      await portalController.DoClientStepMenuItemFunctionAsync(obj);
    }

    private async Task _portalController_SendOrderAsync(SiSPortalComOrder order, string portalClientId)
        {
            if (order != null)
            {
                SiCPortalOrder orderData = new SiCPortalOrder();
                SiCPortalDataConverter.ConvertOrderCerecToClient(order, orderData);

                //note: only the first answer after sending order is delivered to Cerec
                if (!isOrderSentToCore)
                {
                    SiEPortalOrderMessage state = await portalController.CreateOrderAsync(orderData);
                    sendPortalOrderResponse(state, portalClientId);

                    // Set only after the response is posted, and reset only in
                    // initPortalClientAsync.
                    isOrderSentToCore = true;
                }
                else
                {
                    // Later orders in the same session still go to the client, but their result is
                    // not posted to the core.
                    await portalController.CreateOrderAsync(orderData);
                }
            }
        }

        private void _portalController_SendReceiveOrder(SiSPortalComReceiveOrder receiveOrder, String portalClientId)
        {
            if (receiveOrder != null)
            {
                sendPortalReceiveOrderResponse(SiEPortalReceiveOrderEvent.RECEIVE_ORDER_OK, portalClientId);
            }
        }

        private void sendPortalControlResponse(SiEPortalControlMessage state, String portalClientId)
        {
            sendPortalControlResponse(SiCPortalDataConverter.Convert(state), portalClientId);
        }

        private void sendPortalControlResponse(SiEPortalControlEvent state, String portalClientId)
        {
            SiSMessageWFAPortalControlData data = new SiSMessageWFAPortalControlData();
            data.m_ePortalControlEvent = state;
            data.sPortalClientId = portalClientId;

            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalControlLevel2(data));
            SiCLogger.Debug($"PortalControlData sent to core: {state}");
        }

        private void sendPortalOrderResponse(SiEPortalOrderMessage state, String portalClientId)
        {
            sendPortalOrderResponse(SiCPortalDataConverter.Convert(state), portalClientId);
        }

        private void sendPortalOrderResponse(SiEPortalOrderEvent state, String portalClientId)
        {
            SiSMessageWFAPortalOrderData data = new SiSMessageWFAPortalOrderData();
            data.m_ePortalOrderEvent = state;
            data.sPortalClientId = portalClientId;

            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalOrderLevel2(data));
            SiCLogger.Debug($"PortalOrderData sent to core: {state}");
        }

        private void sendPortalReceiveOrderResponse(SiEPortalReceiveOrderEvent state, String portalClientId, string fileName = null, string orderNumber = null)
        {
            SiSMessageWFAPortalReceiveOrderData data = new SiSMessageWFAPortalReceiveOrderData
            {
                m_ePortalReceiveOrderEvent = state,
                m_sOrdernumber = orderNumber,
                sPortalClientId = portalClientId,
                m_sFileName = !string.IsNullOrEmpty(fileName) ? fileName : string.Empty
            };

            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalReceiveOrderLevel2(data));
            SiCLogger.Debug($"PortalReceiveOrderData sent to core: {state}");
        }

        private void sendPortalConfigurationResponse(SiEPortalConfigurationEvent state, String portalClientId)
        {
            SiSMessageWFAPortalConfigurationData data = new SiSMessageWFAPortalConfigurationData();
            data.m_ePortalConfigurationEvent = state;
            data.sPortalClientId = portalClientId;

            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalConfigurationLevel2(data));
            SiCLogger.Debug($"PortalConfigurationData sent to core: {state}");
        }

        private void sendPortalCaseInfoResponse(SiEPortalCaseInfoEvent state, String portalClientId)
        {
            SiSMessageWFAPortalCaseInfoData data = new SiSMessageWFAPortalCaseInfoData();
            data.m_ePortalCaseInfoEvent = state;
            data.sPortalClientId = portalClientId;

            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalCaseInfoLevel2(data));
            SiCLogger.Debug($"PortalCoaseInfoData sent to core: {state}");
        }

        private void sendPortalCommonContextResponse(SiEPortalCommonContextMessage state,
            SiCPortalCommonContextData data)
        {
            SiSPortalComCommonContext portalEvent = new SiSPortalComCommonContext();
            portalEvent.m_sDataJso = data.DataJson;

            // Only CURRENT_DATETIME and SESSION_SETTINGS are mapped. Any other type throws before
            // anything is posted.
            switch (data.Type)
            {
                case SiCommonPortalInterface.SiEPortalCommonContextDataType.CURRENT_DATETIME:
                    portalEvent.m_eDataType = VelleVan.Consts.SiEPortalCommonContextDataType.CURRENT_DATETIME;
                    break;
                case SiCommonPortalInterface.SiEPortalCommonContextDataType.SESSION_SETTINGS:
                    portalEvent.m_eDataType = VelleVan.Consts.SiEPortalCommonContextDataType.SESSION_SETTINGS;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            SiSMessageWFAPortalCommonContextData portalData = new SiSMessageWFAPortalCommonContextData();
            portalData.m_commonContext = portalEvent;

            switch (data.Type)
            {
                case SiCommonPortalInterface.SiEPortalCommonContextDataType.CURRENT_DATETIME:
                    portalData.m_commonContext.m_eDataType = VelleVan.Consts.SiEPortalCommonContextDataType.CURRENT_DATETIME;
                    break;
                case SiCommonPortalInterface.SiEPortalCommonContextDataType.SESSION_SETTINGS:
                    portalData.m_commonContext.m_eDataType = VelleVan.Consts.SiEPortalCommonContextDataType.SESSION_SETTINGS;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            switch (state)
            {
                case SiEPortalCommonContextMessage.None:
                    portalData.m_ePortalCommonContextEvent = SiEPortalCommonContextEvent.NONE;
                    break;
                case SiEPortalCommonContextMessage.RequestOk:
                    portalData.m_ePortalCommonContextEvent = SiEPortalCommonContextEvent.COMMON_CONTEXT_REQUEST_OK;
                    break;
                case SiEPortalCommonContextMessage.RequestCancel:
                    portalData.m_ePortalCommonContextEvent = SiEPortalCommonContextEvent.COMMON_CONTEXT_REQUEST_CANCEL;
                    break;
                case SiEPortalCommonContextMessage.RequestFailed:
                    portalData.m_ePortalCommonContextEvent = SiEPortalCommonContextEvent.COMMON_CONTEXT_REQUEST_FAILED;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }

            // Common context responses always carry the ORDER_CLIENT id.
            portalData.sPortalClientId = SiCPortalManager.Instance.GetPortalClientId(SiEPortalClientType.ORDER_CLIENT);


            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalCommonContextLevel2(portalData));
            SiCLogger.Debug($"PortalDateTimeData sent to core: {state}");
        }

        private void sendUserContextDataResponse(SiEPortalUserContextMessage state, SiCPortalUserContextData data)
        {
            SiSPortalComUserContextData ucData = new SiSPortalComUserContextData();
            ucData.m_sDataJso = data.DataJson;

            switch (data.Type)
            {
                case SiCommonPortalInterface.SiEPortalUserContextDataType.USER_CONTEXT:
                    ucData.m_eDataType = VelleVan.Consts.SiEPortalUserContextDataType.USER_CONTEXT;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            SiSMessageWFAPortalUserContextData msgData = new SiSMessageWFAPortalUserContextData();
            msgData.m_infoUserContext = ucData;

            // Every client state maps one-to-one onto a core event. An unlisted state throws, and
            // nothing is posted.
            switch (state)
            {
                case SiEPortalUserContextMessage.None:
                    msgData.m_ePortalUserContextEvent = SiEPortalUserContextEvent.NONE;
                    break;
                case SiEPortalUserContextMessage.RequestOk:
                    msgData.m_ePortalUserContextEvent = SiEPortalUserContextEvent.USER_CONTEXT_REQUEST_OK;
                    break;
                case SiEPortalUserContextMessage.RequestCancel:
                    msgData.m_ePortalUserContextEvent = SiEPortalUserContextEvent.USER_CONTEXT_REQUEST_CANCEL;
                    break;
                case SiEPortalUserContextMessage.RequestFailed:
                    msgData.m_ePortalUserContextEvent = SiEPortalUserContextEvent.USER_CONTEXT_REQUEST_FAILED;
                    break;
                case SiEPortalUserContextMessage.RequestIdle:
                    msgData.m_ePortalUserContextEvent = SiEPortalUserContextEvent.USER_CONTEXT_REQUEST_IDLE;
                    break;
                case SiEPortalUserContextMessage.RequestRunning:
                    msgData.m_ePortalUserContextEvent = SiEPortalUserContextEvent.USER_CONTEXT_REQUEST_RUNNING;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
            // User context responses always carry the USER_CONTEXT_CLIENT id.
            msgData.sPortalClientId = SiCPortalManager.Instance.GetPortalClientId(SiEPortalClientType.USER_CONTEXT_CLIENT);
            
            var wfaMessage = new SiCAPIMessageWFAPortalUserContextLevel2(msgData);
            SiCAPIMessageManager.Instance.Post(wfaMessage);
            SiCLogger.Debug($"PortalLabProfileData sent to core: {state}");
        }

        public String GetPortalClientId(SiEPortalClientType clientType)
        {
            return portalController.GetPortalClientId(clientType);
        }

        public void SendStepMenuActionWithObject(SiEPortalStepMenuItemFunction obj, object dataObject)
        {
            SiCLogger.Debug($"SendStepMenuActionWithObject to PortalClient: {obj.ToString()}");
            // Blocks the calling thread until the client has handled the function.
            portalController.DoClientStepMenuItemFunctionAsync(obj).Wait();
        }

        /// <summary>
        /// The controller receives the product name and version once, when it is constructed.
        /// </summary>
        private void createPortalController()
        {
            SiSProductInfo info = SiCApplicationInformationManager.Instance.ProductInfo;

                        SiCPortalControlData.SiSPortalComProductInfo wifi =
                            new SiCPortalControlData.SiSPortalComProductInfo();
            wifi.m_sProduct = info.sName;
            wifi.m_sVersion = info.sVersion;

            this.portalController = new SiCPortalController(wifi);
        }

        private Grid getMainChatGuiControl()
        {
            // The grid is built once and reused, so the add and remove checks on the adorner layer
            // always compare the same instance.
            if (mainChatGuiControl == null)
            {
                mainChatGuiControl = new Grid();

                ContentPresenter portalChatContent = new ContentPresenter
                {
                    HorizontalAlignment = portalChatDefaultHorizontalAlignment,
                    VerticalAlignment = portaChatDefaultVerticalAlignment,
                    Margin = portalChatDefaultMargin
                };
                // An empty Binding shows the DataContext inherited from the grid as the
                // presenter's content.
                portalChatContent.SetBinding(ContentPresenter.ContentProperty, new Binding());

                mainChatGuiControl.Children.Add(portalChatContent);
            }

            return mainChatGuiControl;
        }

        private Grid getMainPortalGuiControl()
        {
            // All overlay clients get the same lazily created instance, which the Contains checks
            // in the visibility handler rely on.
            return mainPortalGuiControl ?? (mainPortalGuiControl = new Grid());
        }

        private Object _portalController_GetGuiControl(SiEPortalClientType arg)
        {
            Object retval = null;
                
            // Overlay clients share one grid, the chat has its own, and non-visual client types
            // get null. A type not listed throws.
            switch (arg)
            {
                case SiEPortalClientType.PROFILE_CLIENT:
                case SiEPortalClientType.DIRECT_ORDER_CLIENT:
                case SiEPortalClientType.SERVICE_ORDER_CLIENT:
                case SiEPortalClientType.JALROTRA_ECLIPSE:
                    retval = getMainPortalGuiControl();
                    break;
                case SiEPortalClientType.CHAT_CLIENT:
                    retval = getMainChatGuiControl();
                    break;
                case SiEPortalClientType.NONE:
                case SiEPortalClientType.ORDER_CLIENT:
                case SiEPortalClientType.CONFIGURATION_CLIENT:
                case SiEPortalClientType.USER_CONTEXT_CLIENT:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("arg");
            }

            return (retval);
        }
            
        /// <summary>
        /// Keeps the chat singleton and its icon in the same enabled state.
        /// </summary>
        private void PortalChatIconController(bool IsEnabled)
        {
            SiCPortalChat.Instance.IsEnabled = IsEnabled;
            SiCPortalChatIconControl.Instance.IsEnabled = IsEnabled;
        }

        /// <summary>
        /// Visible is the normal state. Preview3DModel holds while the core previews a 3D model and
        /// the service order client is hidden.
        /// </summary>
        private enum GuiState
        {
            Preview3DModel,
            Visible
        }
    }
}
