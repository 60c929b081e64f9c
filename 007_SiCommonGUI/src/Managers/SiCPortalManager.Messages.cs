/*
 * Connects the core's portal messages to a portal controller and sends the controller's replies
 * back to the core. Each incoming core message type has a handler registered in registerMessages
 * that only logs and enqueues the payload into its own SiCCommandQueue. That queue's
 * ProcessCommand handler, wired in addEvents, converts the payload and calls portalController.
 * Controller events come back through the _portalController_* handlers, which map controller enums
 * to core enums and post WFA Level2 messages through SiCAPIMessageManager. State shared across
 * these paths includes guiState, which gates update and 3D preview handling, the stepMenuProxy
 * model and the lazily built host grids. The constructor builds the step menu model and calls
 * createPortalController before addEvents, because addEvents subscribes to portalController's
 * events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.ConnectPortal;
using SiCommonGUI.Controls.CrystalLayer;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.Windows;
using SiCommonPortalController;
using SiCommonPortalInterface;
using SiCommonPortalInterface.PortalReceiveOrder;
using SiCommonPortalInterface.PortalOrder;
using FenraNo.Base;
using FenraNo.Diagnostics;
using FenraNo.Manager;
using FenraNo.StepMenu;
using FenraNo.SubMenu;
using FenraNo.Utilities;
using SiCommonGUI.Controls.SelectionList;
using FenraNo.Position;
using FenraNo.History;
using SiCommonPortalInterface.PortalActualPatientInformation;
using SiCerecAPI;
using FenraNo;

namespace SiCommonGUI.Managers
{
  public partial class SiCPortalManager : DependencyObject
  {
    #region Inst

    /// <summary>
    /// Alignment for the chat ContentPresenter built in getMainChatGuiControl. Together with the
    /// vertical alignment below, it anchors the chat to the top right corner of its grid.
    /// </summary>
    private const HorizontalAlignment portalChatDefaultHorizontalAlignment = HorizontalAlignment.Right;
    private const VerticalAlignment portaChatDefaultVerticalAlignment = VerticalAlignment.Top;

    /// <summary>
    /// WPF Thickness order is left, top, right, bottom. With the top/right alignment the chat sits
    /// 75 units below the grid's top edge and 10 units in from its right edge, with no offset on
    /// the other two sides.
    /// </summary>
    private static readonly Thickness portalChatDefaultMargin = new Thickness(0.0, 75.0, 10.0, 0.0);

    /// <summary>
    /// Every read goes through InitInstance, so the first access creates the manager and all later
    /// reads return that same object.
    /// </summary>
    public static SiCPortalManager Instance
    {
      get
      {
        InitInstance();
        return instance;
      }
    }

    /// <summary>
    /// Creates the manager only while instance is still null. A second call does nothing, so
    /// callers may invoke it any number of times before using Instance.
    /// </summary>
    public static void InitInstance()
    {
      if (instance == null)
      {
        instance = new SiCPortalManager();
      }
    }

    #region MessageCount Dependency Property

    /// <summary>
    /// Dependency property holding a message count, registered with a default of 0 so bindings read
    /// 0 until something sets it.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("Wird verwendet um den Badge mit der Nachrichtenzahl auch an anderen Stellen außerhalb des PortalChatIcons anzeigen zu können.")]
    [System.ComponentModel.Category("Evvovik")]
    public int MessageCount
    {
      get { return (int)GetValue(MessageCountProperty); }
      set { SetValue(MessageCountProperty, value); }
    }

    public static readonly DependencyProperty MessageCountProperty =
        DependencyProperty.Register("MessageCount", typeof(int), typeof(SiCPortalManager), new FrameworkPropertyMetadata(0));

    #endregion
    /// <summary>
    /// Private so the only way to get an instance is through Instance or InitInstance.
    /// </summary>
    private SiCPortalManager()
    {
      // The step menu model is built first so it exists before any controller event can touch it.
      // It cannot collapse optional items and is keyed to the portal step menu target;
      // removeStepMenu later clears it and takes it out of the step menu manager.
      stepMenuProxy =
          new SiCStepMenuModel
          {
            CanOptionalsCollapse = false,
            GuiElementKey = new SiCStepMenuPositionKey(new SiCMenuKey(SiEMenuTarget.SI_PORTAL_STEP_MENU))
          };

      // Must run before addEvents, which dereferences portalController on every subscription line.
      createPortalController();
      addEvents();
      registerMessages();
    }

    /// <summary>
    /// The finalizer detaches the language, queue and controller handlers through removeEvents when
    /// the object is collected.
    /// </summary>
    ~SiCPortalManager()
    {
      removeEvents();
    }

    #endregion

    #region Fields

    /// <summary>
    /// One queue per incoming message type. The On*Arrived handlers only enqueue, and the
    /// ProcessCommand handler attached in addEvents does the real work for each item.
    /// </summary>
    private readonly SiCCommandQueue<SiSMessageGUIPortalControlData> messageQueuePortalControlData = new SiCCommandQueue<SiSMessageGUIPortalControlData>();
    private readonly SiCCommandQueue<SiSPortalComOrder> messageQueuePortalOrderData = new SiCCommandQueue<SiSPortalComOrder>();
    private readonly SiCCommandQueue<SiSPortalComReceiveOrder> messageQueuePortalReceiveOrderData = new SiCCommandQueue<SiSPortalComReceiveOrder>();
    private readonly SiCCommandQueue<SiSPortalComConfiguration> messageQueuePortalConfigurationData = new SiCCommandQueue<SiSPortalComConfiguration>();
    private readonly SiCCommandQueue<SiSMessageGUIPortalCommonContextData> messageQueuePortalCommonContextData = new SiCCommandQueue<SiSMessageGUIPortalCommonContextData>();
    private readonly SiCCommandQueue<SiSMessageGUIPortalLogoutData> messageQueuePortalLogoutData = new SiCCommandQueue<SiSMessageGUIPortalLogoutData>();
    private readonly SiCCommandQueue<SiSMessageGUIPortalChatData> messageQueuePortalChatData = new SiCCommandQueue<SiSMessageGUIPortalChatData>();
    private readonly SiCCommandQueue<SiSMessageGUIPortalCaseInfoData> messageQueuePortalCaseInfoData = new SiCCommandQueue<SiSMessageGUIPortalCaseInfoData>();
    private readonly SiCCommandQueue<SiSMessageGUIPortalUserContextData> messageQueuePortalUserContextData = new SiCCommandQueue<SiSMessageGUIPortalUserContextData>();
    /// <summary>
    /// Receives the converted requests from the queue handlers and raises the events that addEvents
    /// routes back to the core.
    /// </summary>
    private SiCPortalController portalController;

    private SiCPortalControlData savedControlData;
    private bool isOrderSentToCore;
    private bool isPortalChatVisible;
    private bool isPortalControllerInitialized;


    /// <summary>
    /// Tracks whether the design client is hidden for a 3D model preview. It is set in
    /// OnMessageQueueReceiveOrderData_ProcessCommand and read there and in the UPDATE branch of the
    /// control handler.
    /// </summary>
    enum GuiState
    {
      Preview3DModel,
      Visible
    };

    /// <summary>
    /// Built lazily by getMainPortalGuiControl and getMainChatGuiControl, then handed out through
    /// _portalController_GetGuiControl.
    /// </summary>
    Grid mainPortalGuiControl;
    Grid mainChatGuiControl;
    /// <summary>
    /// Starts as Visible, so UPDATE actions are processed and CONCLUDE_DESIGN is ignored until a
    /// SHOW_3DMODEL request switches the state.
    /// </summary>
    GuiState guiState = GuiState.Visible;

    #endregion

    #region Events

    /// <summary>
    /// Binds each Level2 GUI portal message type to the arrival handler whose delegate takes the
    /// matching payload type. Nine handlers are registered, and each only logs and enqueues.
    /// UnregisterMessages mirrors this list with the same message types and handler methods.
    /// </summary>
    protected void registerMessages()
    {
      SiCLogger.Debug("RegisterMessages for Nova PortalManager");
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalControlLevel2))
                          .Register(new SiCAPIMessageHandler<SiSMessageGUIPortalControlData>.MsgDelegate(this.OnPortalControlMessageArrived)); // Msg type => SiSMessageGUIPortalControlData
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalOrderLevel2))
                          .Register(new SiCAPIMessageHandler<SiSPortalComOrder>.MsgDelegate(this.OnPortalOrderMessageArrived));
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalReceiveOrderLevel2))
                          .Register(new SiCAPIMessageHandler<SiSPortalComReceiveOrder>.MsgDelegate(this.OnPortalReceiveOrderMessageArrived));
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalConfigurationLevel2))
                          .Register(new SiCAPIMessageHandler<SiSPortalComConfiguration>.MsgDelegate(this.OnPortalConfigurationMessageArrived));
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalCommonContextLevel2))
                          .Register(new SiCAPIMessageHandler<SiSMessageGUIPortalCommonContextData>.MsgDelegate(this.OnPortalCommonContextMessageArrived));
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalChatLevel2))
                           .Register(new SiCAPIMessageHandler<SiSMessageGUIPortalChatData>.MsgDelegate(this.onPortalChatMessageArrived));
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalCaseInfoLevel2))
                         .Register(new SiCAPIMessageHandler<SiSMessageGUIPortalCaseInfoData>.MsgDelegate(this.onPortalCaseInfoMessageArrived));
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalUserContextLevel2))
                          .Register(new SiCAPIMessageHandler<SiSMessageGUIPortalUserContextData>.MsgDelegate(this.OnPortalUserContextMessageArrived));
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalLogoutLevel2))
                          .Register(new SiCAPIMessageHandler<SiSMessageGUIPortalLogoutData>.MsgDelegate(this.OnPortalLogoutMessageArrived));
    }

    /// <summary>
    /// Detaches the same nine handler methods from the same message types that registerMessages
    /// used, building a delegate for each call just as registration does.
    /// </summary>
    public void UnregisterMessages()
    {
      SiCLogger.Debug("UnregisterMessages for Nova PortalManager");
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalControlLevel2))
                          .Unregister(new SiCAPIMessageHandler<SiSMessageGUIPortalControlData>.MsgDelegate(this.OnPortalControlMessageArrived));
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalOrderLevel2))
                          .Unregister(new SiCAPIMessageHandler<SiSPortalComOrder>.MsgDelegate(this.OnPortalOrderMessageArrived));
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalReceiveOrderLevel2))
                          .Unregister(new SiCAPIMessageHandler<SiSPortalComReceiveOrder>.MsgDelegate(this.OnPortalReceiveOrderMessageArrived));
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalConfigurationLevel2))
                          .Unregister(new SiCAPIMessageHandler<SiSPortalComConfiguration>.MsgDelegate(this.OnPortalConfigurationMessageArrived));
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalCommonContextLevel2))
                          .Unregister(new SiCAPIMessageHandler<SiSMessageGUIPortalCommonContextData>.MsgDelegate(this.OnPortalCommonContextMessageArrived));
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalChatLevel2))
                          .Unregister(new SiCAPIMessageHandler<SiSMessageGUIPortalChatData>.MsgDelegate(this.onPortalChatMessageArrived));
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalCaseInfoLevel2))
                          .Unregister(new SiCAPIMessageHandler<SiSMessageGUIPortalCaseInfoData>.MsgDelegate(this.onPortalCaseInfoMessageArrived));
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalUserContextLevel2))
                          .Unregister(new SiCAPIMessageHandler<SiSMessageGUIPortalUserContextData>.MsgDelegate(this.OnPortalUserContextMessageArrived));
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalLogoutLevel2))
                          .Unregister(new SiCAPIMessageHandler<SiSMessageGUIPortalLogoutData>.MsgDelegate(this.OnPortalLogoutMessageArrived));
    }

    /// <summary>
    /// Wires two directions. Queue ProcessCommand events run the handlers that call into the
    /// controller, and controller events run the handlers that post responses to the core. The
    /// configuration Get and Set events let the controller read and write configuration through
    /// SiCPortalConfigurationManager without knowing about it.
    /// </summary>
    private void addEvents()
    {
      SiCLogger.Debug("Adding Events for Nova PortalManager");
      SiCLanguageManager.CultureChanged += onCultureChanged;

      messageQueuePortalControlData.ProcessCommand += OnMessageQueueControlData_ProcessCommand;
      messageQueuePortalOrderData.ProcessCommand += OnMessageQueueOrderData_ProcessCommandAsync;
      messageQueuePortalReceiveOrderData.ProcessCommand += OnMessageQueueReceiveOrderData_ProcessCommand;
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
    /// Maps the controller's success flag to a core login event (true gives SUCCEED, false gives
    /// FAILED) and forwards the error text and credentials blob unchanged.
    /// </summary>
    private void _portalController_OnSendUserLoggedInMessage(SiCPortalLoggedIn message)
    {
      SiEPortalLoginEvent state = message.bSuccess ? SiEPortalLoginEvent.SI_PORTAL_LOGIN_SUCCEED : SiEPortalLoginEvent.SI_PORTAL_LOGIN_FAILED;
      sendPortalClientLogin(state, message.sErrorMessage, message.sCredentialsBlob);
    }

    /// <summary>
    /// Posts the login result to the core. The debug line records state and error only, so the
    /// credentials blob does not reach the log.
    /// </summary>
    private void sendPortalClientLogin(SiEPortalLoginEvent state, string errorMessage, string credentialsBlob)
    {
      SiSMessageWFAPortalLoggedInData data = new SiSMessageWFAPortalLoggedInData();
      data.m_ePortalLoginEvent = state;
      data.m_sErrorMessage = errorMessage;
      data.m_sCredentialsBlob = credentialsBlob;
      SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalLoggedInLevel2(data));
      SiCLogger.Debug($"PortalLoggedInData sent to core: {state}, error: {errorMessage}");
    }

    /// <summary>
    /// Same pattern as sendPortalClientLogin for logout, without a credentials field.
    /// </summary>
    private void sendPortalClientLogout(SiEPortalLogoutEvent state, string errorMessage)
    {
      SiSMessageWFAPortalLoggedOutData data = new SiSMessageWFAPortalLoggedOutData();
      data.m_ePortalLogoutEvent = state;
      data.m_sErrorMessage = errorMessage;
      SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalLoggedOutLevel2(data));
      SiCLogger.Debug($"PortalLoggedOutData sent to core: {state}, error: {errorMessage}");
    }

    /// <summary>
    /// Starts from UNKNOWN so any upload result other than SUCCEED or FAILED is reported to the
    /// core as UNKNOWN. For example, SUCCEED becomes SUCCEEDED, while an unlisted value leaves the
    /// event at UNKNOWN and still posts the message with the error text.
    /// </summary>
    private void _portalController_OnSendCaseFileUploaded(SiePortalCaseFileUploadResult result, string errorMessage)
    {
      SiSMessageWFAPortalUploadEndedData data = new SiSMessageWFAPortalUploadEndedData();
      data.m_ePortalUploadEndedEvent = SiEPortalUploadEndedEvent.SI_PORTAL_UPLOAD_ENDED_EVENT_UNKNOWN;
      switch (result)
      {
        case SiePortalCaseFileUploadResult.SI_PORTAL_CASE_FILE_UPLOAD_RESULT_SUCCEED:
          data.m_ePortalUploadEndedEvent = SiEPortalUploadEndedEvent.SI_PORTAL_UPLOAD_ENDED_EVENT_SUCCEEDED;
          break;
        case SiePortalCaseFileUploadResult.SI_PORTAL_CASE_FILE_UPLOAD_RESULT_FAILED:
          data.m_ePortalUploadEndedEvent = SiEPortalUploadEndedEvent.SI_PORTAL_UPLOAD_ENDED_EVENT_FAILED;
          break;
      }
      data.m_sErrorMessage = errorMessage;
      SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalUploadEndedLevel2(data));
      SiCLogger.Debug($"PortalUploadEndedEvent sent to core: {result}, error: {errorMessage}");
    }

    /// <summary>
    /// Each argument is optional. Only the values that are present are copied, and the rest keep
    /// whatever the new data object starts with. A caller can send progress 0.5 with
    /// progressEnabled and description null, and only m_dProgress is set.
    /// </summary>
    private void _portalController_OnEditDockIcon(bool? progressEnabled, double? progress, string desciption)
    {
      SiSMessageWFAPortalUpdateDockIconData data = new SiSMessageWFAPortalUpdateDockIconData();
      if (progress.HasValue)
        data.m_dProgress = progress.Value;
      if (progressEnabled.HasValue)
        data.m_tsEnableProgress = progressEnabled.Value;
      if (desciption != null)
        data.m_sDescription = desciption;

      SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalUpdateDockIconLevel2(data));
    }

    /// <summary>
    /// Forwards the unread count to the core's chat icon update. The int is cast to uint, so in the
    /// default unchecked context a negative value such as -1 would arrive as 4294967295.
    /// </summary>
    private void _portalController_OnUnreadMessages(int messageCount)
    {
      SiSMessageWFAPortalUpdateChatIconData data = new SiSMessageWFAPortalUpdateChatIconData();
      data.m_uiMessageCount = (uint)messageCount;

      SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalUpdateChatIconLevel2(data));
    }

    /// <summary>
    /// Reverses addEvents for the language event, the queue handlers it lists and every controller
    /// event, using the same handler methods so the -= operations match the earlier +=.
    /// </summary>
    private void removeEvents()
    {
      SiCLogger.Debug("Removing Events for Nova PortalManager");
      SiCLanguageManager.CultureChanged -= onCultureChanged;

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
    /// Handlers called by the message manager only log and enqueue. All conversion and controller
    /// calls happen in the queue's ProcessCommand handler.
    /// </summary>
    public void OnPortalControlMessageArrived(SiSMessageGUIPortalControlData data)
    {
      SiCLogger.Debug("PortalControlMessageArrived");
      messageQueuePortalControlData.Enqueue(data);
    }

    void onPortalChatMessageArrived(SiSMessageGUIPortalChatData data)
    {
      SiCLogger.Debug("PortalChatMessageArrived");
      messageQueuePortalChatData.Enqueue(data);
    }

    void onPortalCaseInfoMessageArrived(SiSMessageGUIPortalCaseInfoData data)
    {
      SiCLogger.Debug("PortalCaseInfoMessageArrived");
      messageQueuePortalCaseInfoData.Enqueue(data);
    }

    /// <summary>
    /// The log line reads data.m_infoFile, so data is dereferenced here before it reaches the
    /// queue.
    /// </summary>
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

    /// <summary>
    /// The log line dereferences data to print its user context type before enqueuing.
    /// </summary>
    public void OnPortalUserContextMessageArrived(SiSMessageGUIPortalUserContextData data)
    {
      SiCLogger.Debug($"PortalLabProfileMessageArrived with Mode {data.m_userContextDataType}");
      messageQueuePortalUserContextData.Enqueue(data);
    }

    /// <summary>
    /// Reads data.m_commonContext for logging, so both data and its nested context must be non-null
    /// when this is called.
    /// </summary>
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

    /// <summary>
    /// The controller reports in its own message enum. SiCPortalDataConverter.Convert turns that
    /// into the core event enum before sendPortalOrderResponse posts it.
    /// </summary>
    private void _portalController_SendOrderResponse(SiEPortalOrderMessage msg, String portalClientId)
    {
      SiCLogger.Debug($"OrderResponse sent to core: {msg.ToString()}");
      sendPortalOrderResponse(SiCPortalDataConverter.Convert(msg), portalClientId);
    }

    /// <summary>
    /// Same conversion step as the order response, ending in sendPortalReceiveOrderResponse without
    /// file name or order number.
    /// </summary>
    private void _portalController_SendReceiveOrderResponse(SiEPortalReceiveOrderMessage msg, String portalClientId)
    {
      SiCLogger.Debug($"ReceiveOrderResponse sent to core: {msg.ToString()}");
      sendPortalReceiveOrderResponse(SiCPortalDataConverter.Convert(msg), portalClientId);
    }

    private void _portalController_SendConfigurationResponse(SiEPortalConfigurationMessage msg, String portalClientId)
    {
      SiCLogger.Debug($"ConfigurationResponse sent: {msg.ToString()}");
      sendPortalConfigurationResponse(SiCPortalDataConverter.Convert(msg), portalClientId);
    }

    /// <summary>
    /// Unlike the other responses, the enum and data object go straight to
    /// sendUserContextDataResponse, which does its own mapping and picks the target client.
    /// </summary>
    private void _portalController_OnSendUserContextDataResponse(SiEPortalUserContextMessage msg, SiCPortalUserContextData data)
    {
      sendUserContextDataResponse(msg, data);
    }

    /// <summary>
    /// Variant of the receive order response that carries a file name and order number.
    /// sendPortalReceiveOrderResponse turns a null or empty file name into string.Empty.
    /// </summary>
    private void _portalController_OnSendReceiveOrderMessageResponse(SiEPortalReceiveOrderMessage message, string portalClientId, string fileName, string orderNumber)
    {
      sendPortalReceiveOrderResponse(SiCPortalDataConverter.Convert(message), portalClientId, fileName, orderNumber);
    }

    /// <summary>
    /// Passes the controller's state and data to sendPortalCommonContextResponse, which maps both
    /// to core types and chooses the target client.
    /// </summary>
    private void _portalController_OnSendCommonContextDataResponse(SiEPortalCommonContextMessage msg, SiCPortalCommonContextData data)
    {
      sendPortalCommonContextResponse(msg, data);
    }

    private void _portalController_OnSendCaseInfoResponse(SiEPortalCaseInfoMessage msg, String portalClientId)
    {
      SiCLogger.Debug($"CaseInfoResponse sent: {msg.ToString()}");
      sendPortalCaseInfoResponse(SiCPortalDataConverter.Convert(msg), portalClientId);
    }

    /// <summary>
    /// Converts the controller's work indicator data into the core structure and shows or hides it.
    /// Any exception from conversion or display is logged as a warning instead of propagating back
    /// into the controller's event raise.
    /// </summary>
    private void _portalController_OnWorkIndicatorChanged(SiCPortalWorkIndicatorMsgData data)
    {
      try
      {
        SWorkIndicatorMsgData work = new SWorkIndicatorMsgData();
        SiCPortalDataConverter.Convert_WorkIndicatorMsgToCerec(data, work);
        SiCAPIWorkIndicatorManager.Instance.ShowOrHideWorkIndicator(work);
      }
      catch (Exception e)
      {
        SiCLogger.Warning("Exception occured in WorkIndicator: {0}", e.ToString());
      }
    }

    /// <summary>
    /// Asks the selection list manager to bring up the navigation app with automatic click
    /// handling. The dock icon depends on the running product: the connect product gets its own
    /// icon, and every other product value falls back to the second icon.
    /// </summary>
    private void _portalController_OnStartClientInstance()
    {
      SiSProductInfo productInfo = SiCApplicationInformationManager.Instance.ProductInfo;
      SiSMessageWFASelectionListData selectionList = new SiSMessageWFASelectionListData();
      SiSDockIconPresenter presentation = new SiSDockIconPresenter();
      presentation.m_eDockIcon = productInfo.eProduct == EProduct.SI_PRODUCT_CEREC_CONNECT ? SiEDockIcon.SI_DOCK_ICON_CEREC_CONNECT : SiEDockIcon.SI_DOCK_ICON_NOVA;
      selectionList.m_DockIconPresenter = presentation;
      selectionList.selectionClickType = SiESelectionClickType.SI_SELECTION_CLICK_TYPE_AUTO;
      selectionList.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.SI_SELECTION_TARGET_NAV_APP);
      SiCSelectionListManager.Instance.Send(selectionList);
    }

    /// <summary>
    /// Converts the controller's box data into the client format and shows the message box.
    /// Afterwards it converts the box data back into msgData and hands that object to the callback.
    /// </summary>
    private void _portalController_OnShowMessageBox(SiSPortalMessageBoxData msgData, Delegate returnMessageResult)
    {
      try
      {
        SiSMessageBoxData messageBoxData = new SiSMessageBoxData();
        SiCPortalDataConverter.ConvertMessageCerecToClient(messageBoxData, msgData);

        SiCMessageBoxWindow.Show(null, messageBoxData, IntPtr.Zero);

        // invoke the callback
        if (returnMessageResult != null)
        {
          SiCPortalDataConverter.ConvertMessageClientToCerec(msgData, messageBoxData);
          // DynamicInvoke passes msgData as the single argument, so the callback must accept one
          // parameter of a compatible type. A mismatch throws, and the catch below logs it.
          returnMessageResult.DynamicInvoke(msgData);
        }
        else
        {
          // Reached when no callback was given. The box has already been shown at this point; only
          // the result is not delivered.
          SiCLogger.Warning("Problem occured showing nova messagebox");
        }
      }
      catch (Exception e)
      {
        SiCLogger.Warning("Exception occured showing nova messagebox: {0}", e.ToString());
      }
    }

    /***************************************
       SiCPortalController Callbacks
    ****************************************/

    //configurationmanager- callbacks
    private void _portalController_SetPortalConfigString(SiEPortalConfigScope scope, string key, string value)
    {
      // Configuration callbacks pass scope, key and value straight through to
      // SiCPortalConfigurationManager. The getters return whatever the manager returns for the
      // given default.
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
    /// Handles user context requests from the core. UNDEFINED is ignored. GET_ACTIVE is translated
    /// from the core enum to the interface enum of the same name and sent to the controller; the
    /// controller answers later through OnSendUserContextDataResponse.
    /// </summary>
    protected async void OnMessageQueueUserContextDataProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIPortalUserContextData> args)
    {
      if (args.Data != null)
      {
        switch (args.Data.m_userContextDataType)
        {
          case VelleVan.Consts.SiEPortalUserContextDataType.SI_PORTAL_USER_CONTEXT_DATA_UNDEFINED:
            break;
          case VelleVan.Consts.SiEPortalUserContextDataType.SI_PORTAL_USER_CONTEXT_DATA_GET_ACTIVE:
            await portalController.SendUserContextAsync(SiCommonPortalInterface.SiEPortalUserContextDataType.SI_PORTAL_USER_CONTEXT_DATA_GET_ACTIVE);
            break;
          default:
            // Because this method is async void, this exception is not returned to the queue; it
            // is raised on the synchronization context that was current when the method started.
            throw new ArgumentOutOfRangeException();
        }
      }
    }

    /// <summary>
    /// Dispatches control actions by eMsgAction. CREATE and RECREATE initialise a client, DELETE
    /// has three variants, UPDATE is skipped during a 3D preview, and any other action value falls
    /// through without a response.
    /// </summary>
    protected async void OnMessageQueueControlData_ProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIPortalControlData> args)
    {
      var data = args.Data;
      if (data == null) return;
      // lets the core overrule
      if (data.m_infoConfigGui.m_sDownloadFolderAssembly == String.Empty ||
          data.m_infoConfigGui.m_sDownloadFolderAssembly.ToLower() == SiSStringTemplates.GetIgnore())
      {
        // Mutates the incoming data before it reaches initPortalClientAsync. For an assembly at
        // C:\App\Gui.dll the folder becomes C:\App\ConnectPortal. The value must be non-null,
        // because ToLower is called whenever it is not empty.
        data.m_infoConfigGui.m_sDownloadFolderAssembly = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ConnectPortal";
      }

      String portalClientId = args.Data.sPortalClientId;
      switch (args.Data.eMsgAction)
      {
        case SiEMessageAction.SI_ACTION_CREATE:
        case SiEMessageAction.SI_ACTION_RECREATE:
          // CREATE and RECREATE share one path: initialise the client, then report the resulting
          // init code to the core under the same client id.
          var initCode = await initPortalClientAsync(args.Data);
          sendPortalControlResponse(initCode, portalClientId);
          break;
        case SiEMessageAction.SI_ACTION_DELETE:
          // All three delete variants work on the client-side copy of the control data, converted
          // once here.
          SiCPortalControlData controlData = new SiCPortalControlData();
          SiCPortalDataConverter.ConvertControlDataCerecToClient(data, controlData);
          // A preloader session deletes every client at once and reports SUCCEED or FAILED from
          // the controller's boolean result.
          if (args.Data.m_infoConfigGui.m_ePortalManagerSessionType == SiEPortalManagerSessionType.SI_PORTAL_MANAGER_SESSION_TYPE_STANDALONE_PRELOADER)
          {
            var code = await portalController.DeleteAllClientsAsync(controlData)
                ? SiEPortalControlEvent.SI_PORTAL_CONTROL_EVENT_SUCCEED
                : SiEPortalControlEvent.SI_PORTAL_CONTROL_EVENT_FAILED;
            sendPortalControlResponse(code, portalClientId);
          }
          else if (args.Data.m_isRequestToDelete)
          {
            var code = await portalController.CanClientBeDeletedAsync(controlData)
              ? SiEPortalControlEvent.SI_PORTAL_CONTROL_EVENT_DELETABLE
              : SiEPortalControlEvent.SI_PORTAL_CONTROL_EVENT_FAILED;
            sendPortalControlResponse(code, portalClientId);
          }
          else
          {
            // The response is posted before the step menu is removed. The two standalone patient
            // data session types keep their step menu; every other session type loses it.
            var code = await portalController.DeleteClientAsync(controlData) ? SiEPortalControlEvent.SI_PORTAL_CONTROL_EVENT_SUCCEED : SiEPortalControlEvent.SI_PORTAL_CONTROL_EVENT_FAILED;
            sendPortalControlResponse(code, portalClientId);
            if (args.Data.m_infoConfigGui.m_ePortalManagerSessionType != SiEPortalManagerSessionType.SI_PORTAL_MANAGER_SESSION_TYPE_STANDALONE_PATIENTDATA && 
                args.Data.m_infoConfigGui.m_ePortalManagerSessionType != SiEPortalManagerSessionType.SI_PORTAL_MANAGER_SESSION_TYPE_STANDALONE_PATIENTDATACHAT)
            {
              // remove the stepmenu
              removeStepMenu();
            }
          }
          break;
        case SiEMessageAction.SI_ACTION_UPDATE:
          // While guiState is Preview3DModel, UPDATE messages are dropped without a response, so a
          // preview is not disturbed by entry point changes.
          if (guiState != GuiState.Preview3DModel)
          {
            await updatePortalControllerAsync(args.Data);
          }
          break;
      }
    }

    /// <summary>
    /// Forwards the order and its client id to _portalController_SendOrderAsync. args.Data is
    /// dereferenced without a null check.
    /// </summary>
    protected async void OnMessageQueueOrderData_ProcessCommandAsync(object sender, SiCHandledEventArgs<SiSPortalComOrder> args)
    {
      await _portalController_SendOrderAsync(args.Data, args.Data.sPortalClientId);
    }

    /// <summary>
    /// Any non-null chat message opens the chat entry point, and the controller call receives null
    /// as its argument.
    /// </summary>
    protected async void OnMessageQueueChatData_ProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIPortalChatData> args)
    {
      if (args.Data != null)
      {
        await portalController.SendChatEntryPointAsync(null);
      }
    }

    /// <summary>
    /// Copies only the order number, read from the nested m_sOrdernumber structure, and calls the
    /// controller synchronously. No response is posted here; the controller answers through
    /// OnSendCaseInfoResponse.
    /// </summary>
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

    /// <summary>
    /// Opens the configuration entry point with a new default entry, then reports SUCCEED to the
    /// requesting client once the await completes. The reported event does not depend on what the
    /// controller did.
    /// </summary>
    protected async void OnMessageQueueConfigurationData_ProcessCommand(object sender, SiCHandledEventArgs<SiSPortalComConfiguration> args)
    {
      if (args.Data != null)
      {
        SiEPortalConfigurationEntry config = new SiEPortalConfigurationEntry();

        await portalController.SendConfigurationEntryPointAsync(config);
        sendPortalConfigurationResponse(SiEPortalConfigurationEvent.SI_PORTAL_CONFIGURATION_EVENT_SUCCEED, args.Data.sPortalClientId);
      }
    }

    /// <summary>
    /// Translates the core data type to the interface enum of the same name and passes the JSON
    /// payload on. UNDEFINED is ignored. Any other value throws synchronously into the queue's
    /// event raise, since this handler is not async.
    /// </summary>
    protected void OnMessageQueueCommonContextDataProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIPortalCommonContextData> args)
    {
      if (args.Data != null)
      {
        switch (args.Data.m_commonContext.m_eDataType)
        {
          case VelleVan.Consts.SiEPortalCommonContextDataType.SI_PORTAL_COMMON_CONTEXT_UNDEFINED:
            break;
          case VelleVan.Consts.SiEPortalCommonContextDataType.SI_PORTAL_COMMON_CONTEXT_DATE_TIME:
            portalController.DoSendCommonContextData(SiCommonPortalInterface.SiEPortalCommonContextDataType.SI_PORTAL_COMMON_CONTEXT_DATE_TIME, args.Data.m_commonContext.m_sDataJso);
            break;
          case VelleVan.Consts.SiEPortalCommonContextDataType.SI_PORTAL_COMMON_CONTEXT_TIMEZONE:
            portalController.DoSendCommonContextData(SiCommonPortalInterface.SiEPortalCommonContextDataType.SI_PORTAL_COMMON_CONTEXT_TIMEZONE, args.Data.m_commonContext.m_sDataJso);
            break;
          default:
            throw new ArgumentOutOfRangeException();
        }
      }
    }

    /// <summary>
    /// Drives the 3D model preview. SHOW_3DMODEL hides the design client and marks the preview;
    /// CONCLUDE_DESIGN, SHOW_3DMODEL_FAILED and SHOW_3DMODEL_HIDE_FAILED make it visible again.
    /// args.Data is read without a null check, and request values not listed here are ignored.
    /// </summary>
    protected async void OnMessageQueueReceiveOrderData_ProcessCommand(object sender, SiCHandledEventArgs<SiSPortalComReceiveOrder> args)
    {
      switch (args.Data.m_eOrderRequest)
      {
        case SiEPortalReceiveOrderRequest.SI_PORTAL_RECEIVE_ORDER_REQUEST_CONCLUDE_DESIGN:
          // CONCLUDE_DESIGN only acts during a preview. In the Visible state it is ignored, and no
          // status or visibility change is sent.
          if (guiState == GuiState.Preview3DModel)
          {
            var orderInfo = new SiCPortalReceiveOrder();
            SiCPortalDataConverter.ConvertReceiveOrderCerecToClient(args.Data, orderInfo);
            if (orderInfo != null)
            {
              // An UNKNOWN status is not forwarded, but the design client is still made visible
              // and the state returns to Visible below.
              if (orderInfo.m_eOrderRequest != SiEPortal3DModelStatus.SI_PORTAL_3DMODEL_STATUS_UNKNOWN)
                await portalController.Preview3DModelStatusChangedAsync(orderInfo.m_eOrderRequest);
            }
            guiState = GuiState.Visible;
            portalController.PassVisibilityToClient(SiEPortalVisibilityMode.SI_PORTAL_VISIBILITY_MODE_VISIBLE, SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_DESIGN);
          }

          break;

        case SiEPortalReceiveOrderRequest.SI_PORTAL_RECEIVE_ORDER_REQUEST_SHOW_3DMODEL:
          // The state is set before the client is hidden and the request forwarded, so a
          // CONCLUDE_DESIGN arriving while the forward is awaited already sees the preview state.
          guiState = GuiState.Preview3DModel;
          portalController.PassVisibilityToClient(SiEPortalVisibilityMode.SI_PORTAL_VISIBILITY_MODE_HIDDEN, SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_DESIGN);

          var preview3DStatus = new SiCPortalReceiveOrder();
          SiCPortalDataConverter.ConvertReceiveOrderCerecToClient(args.Data, preview3DStatus);

          await portalController.DoSendReceiveOrderAsync(preview3DStatus);
          // as the response is coming async -> guiState is needed as flag to control flow - also for further requests
          // doing show/hide in wait mode-spin blocks further ui transitions - also it does not block the gui or lets the gui invalid
          break;
        case SiEPortalReceiveOrderRequest.SI_PORTAL_RECEIVE_ORDER_REQUEST_SHOW_3DMODEL_FAILED:
          // Restores the design client first so the user sees the GUI behind the error box, and
          // forwards the request afterwards so the controller still receives it.
          guiState = GuiState.Visible;
          portalController.PassVisibilityToClient(SiEPortalVisibilityMode.SI_PORTAL_VISIBILITY_MODE_VISIBLE, SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_DESIGN);

          // as this is not a plugin-message -> it does not invoke any portalControllerResponse-event
          // therefore it needs direct interaction
          SiSMessageBoxData msgBox = new SiSMessageBoxData();
          msgBox.sCaption = SiCLanguageManager.TranslateString("IDS_Attention");
          msgBox.sText = SiCLanguageManager.TranslateString("IDS_PortalPreview3DModelFailed");
          SiCMessageBoxWindow.Show(null, msgBox, IntPtr.Zero);

          // invoke order response
          var orderInfo2 = new SiCPortalReceiveOrder();
          SiCPortalDataConverter.ConvertReceiveOrderCerecToClient(args.Data, orderInfo2);
          await portalController.DoSendReceiveOrderAsync(orderInfo2);
          break;

        case SiEPortalReceiveOrderRequest.SI_PORTAL_RECEIVE_ORDER_REQUEST_SHOW_3DMODEL_HIDE_FAILED:
          // Restores visibility and informs the user, but does not forward this request to the
          // controller.
          guiState = GuiState.Visible;
          portalController.PassVisibilityToClient(SiEPortalVisibilityMode.SI_PORTAL_VISIBILITY_MODE_VISIBLE, SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_DESIGN);

          // as this is not a plugin-message -> it does not invoke any portalControllerResponse-event
          // therefore it needs direct interaction
          SiSMessageBoxData msgBox2 = new SiSMessageBoxData();
          msgBox2.sCaption = SiCLanguageManager.TranslateString("IDS_Attention");
          msgBox2.sText = SiCLanguageManager.TranslateString("IDS_PortalHide3DModelFailed");
          SiCMessageBoxWindow.Show(null, msgBox2, IntPtr.Zero);
          break;
        case SiEPortalReceiveOrderRequest.SI_PORTAL_RECEIVE_ORDER_REQUEST_UNDEFINED:
          //send the request to the portal - or other plugins - therefore the guistate has to be set
          var orderInfo3 = new SiCPortalReceiveOrder();
          SiCPortalDataConverter.ConvertReceiveOrderCerecToClient(args.Data, orderInfo3);
          // Forwards the request, resets the state to Visible and then posts a SUCCEED receive
          // order response to the core for the same client id.
          await portalController.DoSendReceiveOrderAsync(orderInfo3);

          guiState = GuiState.Visible;
          _portalController_SendReceiveOrder(args.Data, args.Data.sPortalClientId);
          break;
      }
    }

    #endregion

    /*********************************************
        
          PortalClient / PortalController Interaction
        
    **********************************************/

    #region portal "interaction" methods

    /// <summary>
    /// Updates portalControllers requested entrypoint configuration
    /// </summary> 
    /// <param name="data"></param>
    /// <returns></returns>
    private async Task updatePortalControllerAsync(SiSMessageGUIPortalControlData data)
    {
      // The switch below works on the converted session type, not the raw core field.
      SiCPortalControlData portalControlData = new SiCPortalControlData();
      SiCPortalDataConverter.ConvertControlDataCerecToClient(data, portalControlData);

      switch (portalControlData.m_ePortalManagerSessionType)
      {

        // Only the portal settings session acts on an update, by reopening the configuration entry
        // point with a default entry.
        case SiEPortalManagerSessionType.SI_PORTAL_MANAGER_SESSION_TYPE_STANDALONE_PORTAL_SETTINGS:
          await portalController.SendConfigurationEntryPointAsync(new SiEPortalConfigurationEntry());
          break;

        // A patient data chat session accepts the update without action and without a warning.
        case SiEPortalManagerSessionType.SI_PORTAL_MANAGER_SESSION_TYPE_STANDALONE_PATIENTDATACHAT:
          break;
        default:
          // Every other session type only logs a warning, and no response is sent to the core.
          SiCLogger.Warning(string.Format("PortalEntryPoint not yet implemented in this case: {0}", portalControlData.m_ePortalManagerSessionType));
          break;
      }
    }

    /// <summary>
    /// Empties the model's items before removing the model from the step menu manager, then returns
    /// DLL_REMOVED for callers that report it.
    /// </summary>
    private SiEPortalControlMessage removeStepMenu()
    {
      stepMenuProxy.Items.Clear();

      SiCStepMenuManager.Instance.StepMenus.Remove(stepMenuProxy); // treated as optional - can be removed again
      return SiEPortalControlMessage.SI_PORTAL_CONTROL_MESSAGE_DLL_REMOVED;
    }

    /// <summary>
    /// Marks the step menu item matching the converted function, then forwards the action to the
    /// controller. When isSelectable is true, all items are cleared and the match is selected; when
    /// it is null, the match is selected without clearing the others; when it is false, selection
    /// is untouched. The action is forwarded in every case.
    /// </summary>
    private async Task scom_ExecuteCommandAsync(SiEPortalStepMenuItemFunction obj, bool? isSelectable)
    {
      SiEMenuItemFunction function = SiCPortalDataConverter.ConvertStepmenuClientToCerec(obj);

      if (isSelectable != null && isSelectable.Value == true)
        foreach (var item in stepMenuProxy.Items)
        {
          item.IsSelected = false;
        }

      // GetItem may return null when no item exists for the function. In that case selection is
      // skipped but the action is still forwarded below.
      var stepItem = stepMenuProxy.GetItem(function);
      if (stepItem != null && !stepItem.IsSelected)
      {
        if (isSelectable.HasValue)
        {
          if (isSelectable.Value == true)
            stepItem.IsSelected = true;
        }
        else
          stepItem.IsSelected = true;
      }

      //send the action back to the portal
      await portalController.DoClientStepMenuItemFunctionAsync(obj);
    }

    /// <summary>
    /// Posts SUCCEED only for a non-null request, without file name or order number. A null request
    /// produces no response at all.
    /// </summary>
    private void _portalController_SendReceiveOrder(SiSPortalComReceiveOrder receiveOrder, String portalClientId)
    {
      if (receiveOrder != null)
        sendPortalReceiveOrderResponse(SiEPortalReceiveOrderEvent.SI_PORTAL_RECEIVE_ORDER_EVENT_SUCCEED, portalClientId);
    }

    /// <summary>
    /// The overload pairs used by the response senders convert the controller message enum to the
    /// core event enum first, then share one posting method.
    /// </summary>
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
      SiCLogger.Debug(string.Format("PortalControlData sent to core: {0}", state));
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
      SiCLogger.Debug(string.Format("PortalOrderData sent to core: {0}", state));
    }

    /// <summary>
    /// orderNumber is copied as given, so it may be null, but the file name is never null: for
    /// example, fileName null or "" posts string.Empty, and "a.xml" posts "a.xml".
    /// </summary>
    private void sendPortalReceiveOrderResponse(SiEPortalReceiveOrderEvent state, String portalClientId, string fileName = null, string orderNumber = null)
    {
      SiSMessageWFAPortalReceiveOrderData data = new SiSMessageWFAPortalReceiveOrderData();
      data.m_ePortalReceiveOrderEvent = state;
      data.m_sOrdernumber = orderNumber;
      data.sPortalClientId = portalClientId;
      data.m_sFileName = !string.IsNullOrEmpty(fileName) ? fileName : string.Empty;
      SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalReceiveOrderLevel2(data));
      SiCLogger.Debug(string.Format("PortalReceiveOrderData sent to core: {0}", state));
    }

    private void sendPortalConfigurationResponse(SiEPortalConfigurationEvent state, String portalClientId)
    {
      SiSMessageWFAPortalConfigurationData data = new SiSMessageWFAPortalConfigurationData();
      data.m_ePortalConfigurationEvent = state;
      data.sPortalClientId = portalClientId;
      SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalConfigurationLevel2(data));
      SiCLogger.Debug(string.Format("PortalConfigurationData sent to core: {0}", state));
    }

    private void sendPortalCaseInfoResponse(SiEPortalCaseInfoEvent state, String portalClientId)
    {
      SiSMessageWFAPortalCaseInfoData data = new SiSMessageWFAPortalCaseInfoData();
      data.m_ePortalCaseInfoEvent = state;
      data.sPortalClientId = portalClientId;
      SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalCaseInfoLevel2(data));
      SiCLogger.Debug(string.Format("PortalCoaseInfoData sent to core: {0}", state));
    }

    /// <summary>
    /// Builds the core common context reply in three steps: it maps the data type and JSON, maps
    /// the state, and targets the patient data chat client. Each of the three switches throws for
    /// an unmapped value before anything is posted.
    /// </summary>
    private void sendPortalCommonContextResponse(SiEPortalCommonContextMessage state, SiCPortalCommonContextData data)
    {
      //bridge to own data-contract
      var info = new SiSPortalComCommonContext();
      info.m_sDataJso = data.DataJson;
      switch (data.Type)
      {
        case SiCommonPortalInterface.SiEPortalCommonContextDataType.SI_PORTAL_COMMON_CONTEXT_DATE_TIME:
          info.m_eDataType = VelleVan.Consts.SiEPortalCommonContextDataType.SI_PORTAL_COMMON_CONTEXT_DATE_TIME;
          break;
        case SiCommonPortalInterface.SiEPortalCommonContextDataType.SI_PORTAL_COMMON_CONTEXT_TIMEZONE:
          info.m_eDataType = VelleVan.Consts.SiEPortalCommonContextDataType.SI_PORTAL_COMMON_CONTEXT_TIMEZONE;
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }

      // bridge to original data message
      var caseInfo = new SiSMessageWFAPortalCommonContextData();
      // The data type is mapped a second time on caseInfo.m_commonContext with the same rules as
      // above, so both mappings agree for the two supported types.
      caseInfo.m_commonContext = info;
      switch (data.Type)
      {
        case SiCommonPortalInterface.SiEPortalCommonContextDataType.SI_PORTAL_COMMON_CONTEXT_DATE_TIME:
          caseInfo.m_commonContext.m_eDataType = VelleVan.Consts.SiEPortalCommonContextDataType.SI_PORTAL_COMMON_CONTEXT_DATE_TIME;
          break;
        case SiCommonPortalInterface.SiEPortalCommonContextDataType.SI_PORTAL_COMMON_CONTEXT_TIMEZONE:
          caseInfo.m_commonContext.m_eDataType = VelleVan.Consts.SiEPortalCommonContextDataType.SI_PORTAL_COMMON_CONTEXT_TIMEZONE;
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }

      // FAILED is reported to the core as NOT_ACTIVE. The other three states map to the event of
      // the same meaning.
      switch (state)
      {
        case SiEPortalCommonContextMessage.SI_PORTAL_COMMON_CONTEXT_MESSAGE_FAILED:
          caseInfo.m_ePortalCommonContextEvent = SiEPortalCommonContextEvent.SI_PORTAL_COMMON_CONTEXT_EVENT_NOT_ACTIVE;
          break;
        case SiEPortalCommonContextMessage.SI_PORTAL_COMMON_CONTEXT_MESSAGE_DATA_NOT_AVAILABLE:
          caseInfo.m_ePortalCommonContextEvent = SiEPortalCommonContextEvent.SI_PORTAL_COMMON_CONTEXT_EVENT_DATA_NOT_AVAILABLE;
          break;
        case SiEPortalCommonContextMessage.SI_PORTAL_COMMON_CONTEXT_MESSAGE_DATA_ERROR:
          caseInfo.m_ePortalCommonContextEvent = SiEPortalCommonContextEvent.SI_PORTAL_COMMON_CONTEXT_EVENT_DATA_ERROR;
          break;
        case SiEPortalCommonContextMessage.SI_PORTAL_COMMON_CONTEXT_MESSAGE_DATA_SEND:
          caseInfo.m_ePortalCommonContextEvent = SiEPortalCommonContextEvent.SI_PORTAL_COMMON_CONTEXT_EVENT_DATA_SEND;
          break;
        default:
          throw new ArgumentOutOfRangeException("state", state, null);
      }

      //--> always on patientdata-chat client
      caseInfo.sPortalClientId = SiCPortalManager.Instance.GetPortalClientId(SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_PATIENTDATACHAT);

      SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalCommonContextLevel2(caseInfo));
      SiCLogger.Debug(string.Format("PortalDateTimeData sent to core: {0}", state));
    }

    /// <summary>
    /// Builds the core user context reply. Only the GET_ACTIVE data type is supported and any other
    /// type throws before posting. Six states are mapped, with FAILED reported as NOT_ACTIVE, and
    /// the reply always targets the patient data client.
    /// </summary>
    private void sendUserContextDataResponse(SiEPortalUserContextMessage state, SiCPortalUserContextData data)
    {
      //bridge to own data-contract
      var info = new SiSPortalComUserContextData();
      info.m_sDataJso = data.DataJson;

      switch (data.Type)
      {
        case SiCommonPortalInterface.SiEPortalUserContextDataType.SI_PORTAL_USER_CONTEXT_DATA_GET_ACTIVE:
          info.m_eDataType = VelleVan.Consts.SiEPortalUserContextDataType.SI_PORTAL_USER_CONTEXT_DATA_GET_ACTIVE;
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }

      // bridge to original data message
      var caseInfo = new SiSMessageWFAPortalUserContextData();
      caseInfo.m_infoUserContext = info;

      switch (state)
      {
        case SiEPortalUserContextMessage.SI_PORTAL_USER_CONTEXT_MESSAGE_FAILED:
          caseInfo.m_ePortalUserContextEvent = SiEPortalUserContextEvent.SI_PORTAL_USER_CONTEXT_EVENT_NOT_ACTIVE;
          break;
        case SiEPortalUserContextMessage.SI_PORTAL_USER_CONTEXT_MESSAGE_SUCCEED:
          caseInfo.m_ePortalUserContextEvent = SiEPortalUserContextEvent.SI_PORTAL_USER_CONTEXT_EVENT_SUCCEED;
          break;
        case SiEPortalUserContextMessage.SI_PORTAL_USER_CONTEXT_MESSAGE_DATA_NOT_AVAILABLE:
          caseInfo.m_ePortalUserContextEvent = SiEPortalUserContextEvent.SI_PORTAL_USER_CONTEXT_EVENT_DATA_NOT_AVAILABLE;
          break;
        case SiEPortalUserContextMessage.SI_PORTAL_USER_CONTEXT_MESSAGE_DATA_ERROR:
          caseInfo.m_ePortalUserContextEvent = SiEPortalUserContextEvent.SI_PORTAL_USER_CONTEXT_EVENT_DATA_ERROR;
          break;
        case SiEPortalUserContextMessage.SI_PORTAL_USER_CONTEXT_MESSAGE_USER_LOGGED_IN:
          caseInfo.m_ePortalUserContextEvent = SiEPortalUserContextEvent.SI_PORTAL_USER_CONTEXT_MESSAGE_USER_LOGGED_IN;
          break;
        case SiEPortalUserContextMessage.SI_PORTAL_USER_CONTEXT_MESSAGE_USER_LOGGED_OUT:
          caseInfo.m_ePortalUserContextEvent = SiEPortalUserContextEvent.SI_PORTAL_USER_CONTEXT_MESSAGE_USER_LOGGED_OUT;
          break;
        default:
          throw new ArgumentOutOfRangeException("state", state, null);
      }


      //--> always on patientdata-client
      caseInfo.sPortalClientId = SiCPortalManager.Instance.GetPortalClientId(SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_PATIENTDATA);

      SiCAPIMessageWFAPortalUserContextLevel2 userContextResponse = new SiCAPIMessageWFAPortalUserContextLevel2(caseInfo);
      SiCAPIMessageManager.Instance.Post(userContextResponse);
      SiCLogger.Debug(string.Format("PortalLabProfileData sent to core: {0}", state));
    }

    /// <summary>
    /// Looks the client id up in the controller. Both the common context and the user context
    /// replies use it to choose their target client.
    /// </summary>
    public string GetPortalClientId(SiEPortalClientType clientType)
    {
      return portalController.GetPortalClientId(clientType);
    }

    /// <summary>
    /// Sends a step menu action to the portal client and waits for the controller call to finish.
    /// Because Wait is used, a failure in the controller call surfaces here wrapped in an
    /// AggregateException.
    /// </summary>
    public void SendStepMenuActionWithObject(SiEPortalStepMenuItemFunction obj, object dataObject)
    {
      SiCLogger.Debug($"SendStepMenuActionWithObject to PortalClient: {obj.ToString()}");
      // issue: vellevan call from here will block other vellevan calls from cerec side -> treated as blocking call -> but no response possible during
      // another call is in progress on cerec side
      portalController.DoClientStepMenuItemFunctionAsync(obj).Wait();
    }

    #endregion

    #region Methoden

    /// <summary>
    /// Builds the chat host once and returns the same grid afterwards. It holds a single
    /// ContentPresenter anchored top right with the default margin.
    /// </summary>
    private System.Windows.Controls.Grid getMainChatGuiControl()
    {
      if (mainChatGuiControl == null)
      {
        mainChatGuiControl = new System.Windows.Controls.Grid();

        var chatContentPresenter = new ContentPresenter();
        chatContentPresenter.HorizontalAlignment = portalChatDefaultHorizontalAlignment;
        chatContentPresenter.VerticalAlignment = portaChatDefaultVerticalAlignment;
        chatContentPresenter.Margin = portalChatDefaultMargin;

        // A Binding with no path or source binds Content to the presenter's DataContext itself, so
        // the chat shows whatever DataContext the grid passes down.
        var portalChatContentBinding = new Binding();

        chatContentPresenter.SetBinding(ContentPresenter.ContentProperty, portalChatContentBinding);
        mainChatGuiControl.Children.Add(chatContentPresenter);
      }

      return mainChatGuiControl;
    }

    /// <summary>
    /// Lazily creates one grid, and the same instance is returned for every client type mapped to
    /// it.
    /// </summary>
    private System.Windows.Controls.Grid getMainPortalGuiControl()
    {
      return mainPortalGuiControl ?? (mainPortalGuiControl = new System.Windows.Controls.Grid());
    }

    /// <summary>
    /// Tells the controller where to host each client's GUI. Design, import/export, lightyx and
    /// portal settings share one grid, and chat gets its own grid. Undefined, patient data chat,
    /// order and patient data receive null, and any unlisted value throws.
    /// </summary>
    private Object _portalController_GetGuiControl(SiEPortalClientType arg)
    {
      Object result = null;
      switch (arg)
      {
        case SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_DESIGN:
        case SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_IMPORT_EXPORT:
        case SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_LIGHTYX:
        case SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_PORTAL_SETTINGS:
          result = getMainPortalGuiControl();
          break;
        case SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_CHAT:
          result = getMainChatGuiControl();
          break;
        case SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_UNDEFINED:
        case SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_PATIENTDATACHAT:
        case SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_ORDER:
        case SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_PATIENTDATA:
          break;
        default:
          throw new ArgumentOutOfRangeException(nameof(arg));
      }

      return result;
    }
    #endregion
  }
}
