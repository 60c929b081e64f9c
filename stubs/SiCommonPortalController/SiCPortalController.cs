// Stands in for SiCPortalController of the portal controller library: passes the program's requests to the portal server named in the control data and reports its answers through the events.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SiCommonPortalInterface;
using SiCommonPortalInterface.PortalOrder;
using SiCommonPortalInterface.PortalReceiveOrder;
using SiEPortalManagerSessionType = VelleVan.Consts.SiEPortalManagerSessionType;

namespace SiCommonPortalController
{
  public class SiCPortalController
  {
    private readonly SiCPortalControlData.SiSPortalComProductInfo _productInfo;
    private readonly Dictionary<SiEPortalClientType, string> _clientIds = new Dictionary<SiEPortalClientType, string>();
    // The client that a portal session type initializes.
    private static readonly Dictionary<SiEPortalManagerSessionType, SiEPortalClientType> ClientTypes = new Dictionary<SiEPortalManagerSessionType, SiEPortalClientType>
    {
      { SiEPortalManagerSessionType.SI_PORTAL_MANAGER_SESSION_TYPE_STANDALONE_PATIENTDATA, SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_PATIENTDATA },
      { SiEPortalManagerSessionType.SI_PORTAL_MANAGER_SESSION_TYPE_STANDALONE_PATIENTDATACHAT, SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_PATIENTDATACHAT },
      { SiEPortalManagerSessionType.SI_PORTAL_MANAGER_SESSION_TYPE_STANDALONE_PORTAL_SETTINGS, SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_PORTAL_SETTINGS }
    };
    private HttpClient _server;
    private string _clientId;

    public SiCPortalController(SiCPortalControlData.SiSPortalComProductInfo productInfo) => _productInfo = productInfo;

    // Raised for the answers of the portal server to this controller's requests.
    public event Action<SiEPortalControlMessage, string> OnSendControlResponse;
    public event Action<SiEPortalOrderMessage, string> OnSendOrderResponse;
    public event Action<SiEPortalReceiveOrderMessage, string> OnSendReceiveOrderResponse;
    public event Action<SiEPortalConfigurationMessage, string> OnSendConfigurationResponse;
    public event Action<SiEPortalCaseInfoMessage, string> OnSendCaseInfoResponse;
    public event Action<SiEPortalUserContextMessage, SiCPortalUserContextData> OnSendUserContextDataResponse;
    public event Action<SiEPortalCommonContextMessage, SiCPortalCommonContextData> OnSendCommonContextDataResponse;
    public event Action<SiCPortalLoggedOut> OnSendUserLoggedOutMessage;

    // Raised by the portal clients themselves, which do not run here: the stand-in never raises them.
    public event Action<SiEPortalReceiveOrderMessage, string, string, string> OnSendReceiveOrderMessageResponse;
    public event Action<SiCPortalStepMenuItem> OnStepMenuAction;
    public event Action<SiCPortalWorkIndicatorMsgData> OnWorkIndicatorChanged;
    public event Action<SiSPortalMessageBoxData, Delegate> OnShowMessageBox;
    public event Func<SiEPortalVisibilityMode, SiEPortalClientType, Task> RequestVisibility;
    public event Action StartClientInstance;
    public event Action<bool?, double?, string> EditDockIcon;
    public event Action<int> UnreadMessages;
    public event Action<SiCPortalLoggedIn> OnSendUserLoggedInMessage;
    public event Action<SiePortalCaseFileUploadResult, string> OnSendCaseFileUploaded;
    public event Func<SiEPortalConfigScope, string, bool, bool> GetPortalConfigBool;
    public event Func<SiEPortalConfigScope, string, int, int> GetPortalConfigInt;
    public event Func<SiEPortalConfigScope, string, string, string> GetPortalConfigString;
    public event Action<SiEPortalConfigScope, string, bool> SetPortalConfigBool;
    public event Action<SiEPortalConfigScope, string, int> SetPortalConfigInt;
    public event Action<SiEPortalConfigScope, string, string> SetPortalConfigString;
    public event Func<SiEPortalClientType, object> GetGuiControl;

    /// <summary>Connects to the portal server at the web service URL of the control data and registers the client there: not found without
    /// such an address, failed when the server refuses the client or cannot be reached; the client loaded reports itself initialized.</summary>
    public SiEPortalControlMessage Initialize(SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData, object guiControl)
    {
      if (!Uri.TryCreate(controlData?.m_infoConfigGui?.m_sWebServiceURL, UriKind.Absolute, out Uri url))
        return SiEPortalControlMessage.LOAD_DLL_NOT_FOUND;
      _server = new HttpClient { BaseAddress = new Uri(url.ToString().TrimEnd('/') + "/") };
      _clientId = controlData.m_sPortalClientId;
      if (!Post("clients", new { controlData, environmentData, product = _productInfo }).Result)
        return SiEPortalControlMessage.LOAD_DLL_FAILED;
      if (ClientTypes.TryGetValue(controlData.m_ePortalManagerSessionType, out SiEPortalClientType clientType))
        _clientIds[clientType] = _clientId;
      OnSendControlResponse?.Invoke(SiEPortalControlMessage.SI_E_CONTROL_MESSAGE_INITIALIZED, _clientId);
      return SiEPortalControlMessage.LOAD_DLL_SUCCESS;
    }

    public string GetPortalClientId(SiEPortalClientType clientType) => _clientIds.TryGetValue(clientType, out string id) ? id : null;

    public void PassEnvironmentDataToClient(SiCPortalEnvironmentData environmentData) => Post("environment", environmentData).Wait();

    /// <summary>Shows or hides the client of the type; a client shown gets this controller's client id.</summary>
    public void PassVisibilityToClient(SiEPortalVisibilityMode visibilityMode, SiEPortalClientType clientType)
    {
      if (Post("visibility", new { visibilityMode, clientType }).Result)
        _clientIds[clientType] = _clientId;
    }

    public async Task LogoutAllClientsAsync()
    {
      bool success = await Post("logout", null).ConfigureAwait(false);
      OnSendUserLoggedOutMessage?.Invoke(new SiCPortalLoggedOut { bSuccess = success, sErrorMessage = success ? null : "The portal server did not log out." });
    }

    public async Task<SiEPortalOrderMessage> CreateOrderAsync(SiCPortalOrder order)
    {
      SiEPortalOrderMessage result = await Post("orders", order).ConfigureAwait(false) ? SiEPortalOrderMessage.SI_E_ORDER_MESSAGE_ACTIVATEORDER : SiEPortalOrderMessage.SI_E_ORDER_MESSAGE_INVALID;
      // The answer is the result only: the portal manager posts it to the core itself, the first one only.
      return result;
    }

    public async Task DoSendReceiveOrderAsync(SiCPortalReceiveOrder receiveOrder)
    {
      bool success = await Post("receive-orders", receiveOrder).ConfigureAwait(false);
      OnSendReceiveOrderResponse?.Invoke(success ? SiEPortalReceiveOrderMessage.SI_E_RECEIVE_ORDER_MESSAGE_COMPLETED : SiEPortalReceiveOrderMessage.SI_E_RECEIVE_ORDER_MESSAGE_FAILED, _clientId);
    }

    public Task Preview3DModelStatusChangedAsync(SiEPortal3DModelStatus status) => Post("model-status", status);

    public async Task SendConfigurationEntryPointAsync(SiEPortalConfigurationEntry entry)
    {
      bool success = await Post("configuration", entry).ConfigureAwait(false);
      OnSendConfigurationResponse?.Invoke(success ? SiEPortalConfigurationMessage.SI_E_CONFIGURATION_MESSAGE_FILTERCHANGED : SiEPortalConfigurationMessage.SI_E_CONFIGURATION_MESSAGE_INVALID, _clientId);
    }

    public Task SendChatEntryPointAsync(object entry) => Post("chat", entry);

    public void SendCaseInfo(SiCPortalCaseInfoData caseInfo)
    {
      bool success = Post("case-info", caseInfo).Result;
      OnSendCaseInfoResponse?.Invoke(success ? SiEPortalCaseInfoMessage.SI_E_CASE_INFO_MESSAGE_RECEIVED_ORDER : SiEPortalCaseInfoMessage.SI_E_CASE_INFO_MESSAGE_INVALID, _clientId);
    }

    /// <summary>Asks the server for the user context of the type and reports it.</summary>
    public async Task SendUserContextAsync(SiEPortalUserContextDataType type)
    {
      string json = await Get("user-context/" + type).ConfigureAwait(false);
      OnSendUserContextDataResponse?.Invoke(json == null ? SiEPortalUserContextMessage.SI_PORTAL_USER_CONTEXT_MESSAGE_DATA_NOT_AVAILABLE : SiEPortalUserContextMessage.SI_PORTAL_USER_CONTEXT_MESSAGE_SUCCEED,
        new SiCPortalUserContextData { Type = type, DataJson = json });
    }

    public void DoSendCommonContextData(SiEPortalCommonContextDataType type, string dataJson)
    {
      bool success = Post("common-context/" + type, dataJson).Result;
      OnSendCommonContextDataResponse?.Invoke(success ? SiEPortalCommonContextMessage.SI_PORTAL_COMMON_CONTEXT_MESSAGE_DATA_SEND : SiEPortalCommonContextMessage.SI_PORTAL_COMMON_CONTEXT_MESSAGE_FAILED,
        new SiCPortalCommonContextData { Type = type, DataJson = dataJson });
    }

    public Task DoClientStepMenuItemFunctionAsync(SiEPortalStepMenuItemFunction function) => Post("step-menu", function);

    public Task<bool> CanClientBeDeletedAsync(SiCPortalControlData controlData) => Post("clients/" + controlData?.m_sPortalClientId + "/deletable", null);

    public Task<bool> DeleteClientAsync(SiCPortalControlData controlData) => Send(HttpMethod.Delete, "clients/" + controlData?.m_sPortalClientId, null);

    public Task<bool> DeleteAllClientsAsync(SiCPortalControlData controlData) => Send(HttpMethod.Delete, "clients", null);

    private Task<bool> Post(string path, object body) => Send(HttpMethod.Post, path, body);

    /// <summary>True when the server took the request, sent as this controller's client; false when it refused it, cannot be reached or no server is set.</summary>
    private async Task<bool> Send(HttpMethod method, string path, object body)
    {
      if (_server == null)
        return false;
      try
      {
        HttpRequestMessage request = new HttpRequestMessage(method, path) { Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json") };
        request.Headers.TryAddWithoutValidation(SiCPortalServerStandIn.ClientHeader, _clientId);
        using (HttpResponseMessage response = await _server.SendAsync(request).ConfigureAwait(false))
          return response.IsSuccessStatusCode;
      }
      catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
      {
        return false;
      }
    }

    private async Task<string> Get(string path)
    {
      if (_server == null)
        return null;
      try
      {
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, path);
        request.Headers.TryAddWithoutValidation(SiCPortalServerStandIn.ClientHeader, _clientId);
        using (HttpResponseMessage response = await _server.SendAsync(request).ConfigureAwait(false))
          return response.IsSuccessStatusCode ? await response.Content.ReadAsStringAsync().ConfigureAwait(false) : null;
      }
      catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
      {
        return null;
      }
    }
  }
}
