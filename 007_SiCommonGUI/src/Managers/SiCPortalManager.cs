/*
 * Connects the portal controller to the WPF shell. It exposes chat visibility, login state and
 * client type as dependency properties. It reacts to controller callbacks by putting the portal
 * and chat controls on or off the overlay layers and by building a step menu from items the client
 * sends. It also passes control, order and logout results back. Initialization locks the UI, runs
 * the controller's Initialize on the dispatcher, relocks the UI and reports a failed DLL load with
 * a message box and a close request. Shared state such as stepMenuProxy, isOrderSentToCore,
 * savedControlData and portalController ties these handlers together, and createPortalController
 * must run before any of them uses the controller.
 */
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
using SiCommonGUI.Controls;
using SiCommonGUI.Controller;

namespace SiCommonGUI.Managers
{
    public partial class SiCPortalManager : DependencyObject
    {
        /// <summary>
        /// Defaults to false. Its change callback forwards every new value to the context bar, so
        /// any code that sets IsPortalChatVisible keeps the bar in step.
        /// </summary>
        public static readonly DependencyProperty IsPortalChatVisibleProperty =
            DependencyProperty.Register("IsPortalChatVisible", typeof(bool), typeof(SiCPortalManager),
                                        new FrameworkPropertyMetadata(false, IsPortalChatVisiblePropertyChanged));

        /// <summary>
        /// Defaults to false and has no change callback. The visibility handler reads it to decide
        /// whether the chat icon may be enabled when an order client is shown.
        /// </summary>
        public static readonly DependencyProperty IsUserLoggedInProperty =
         DependencyProperty.Register("IsUserLoggedIn", typeof(bool), typeof(SiCPortalManager),
                                     new FrameworkPropertyMetadata(false));

        /// <summary>
        /// The REMOVE step menu action reads this value, and only PROFILE_CLIENT leads to the chat
        /// icon being enabled again there.
        /// </summary>
        public static readonly DependencyProperty PortalClientTypeProperty =
            DependencyProperty.Register("PortalClientType", typeof(SiEPortalClientType), typeof(SiCPortalManager),
                                        new FrameworkPropertyMetadata(default(SiEPortalClientType)));

        /// <summary>
        /// One step menu model is reused for the whole portal session. It is added to the step menu
        /// manager on the first ADD_OR_CHANGE and taken out again on REMOVE. Optional items cannot
        /// collapse, and the menu is keyed to the secondary step menu slot.
        /// </summary>
        private readonly SiCStepMenuModel stepMenuProxy = new SiCStepMenuModel {CanOptionalsCollapse = false, GuiElementKey = new SiCStepMenuPositionKey(new SiCMenuKey(SiEMenuTarget.Guis_SecondaryStepmenu))};

        private static SiCPortalManager instance;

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
            // The callback is static, so the sender is ignored. NewValue is the boxed bool that
            // was just set, and it is unboxed and pushed to the context bar.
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


        /// <summary>
        /// Builds a fresh environment data object and sends it to the client, the same two steps
        /// used when a client becomes visible. The client therefore receives the environment as it
        /// stands after the culture change.
        /// </summary>
        private void onCultureChanged(object sender, CultureChangeEventArgs e)
        {
            SiCPortalEnvironmentData enviroment = new SiCPortalEnvironmentData();
            SiCPortalDataConverter.Convert_EnvironmentToClient(enviroment);
            this.portalController.PassEnvironmentDataToClient(enviroment);
        }

        private void _portalController_OnSendUserLoggedOutMessage(SiCPortalLoggedOut message)
        {
            // A successful logout maps to LOGOUT_OK and a failed one to LOGOUT_FAILED. For
            // example, bSuccess true gives LOGOUT_OK and sets IsUserLoggedIn to false.
            var evemnt = message.bSuccess
                             ? SiEPortalLogoutEvent.LOGOUT_OK
                             : SiEPortalLogoutEvent.LOGOUT_FAILED;
            // After a failed logout the user counts as logged in, so IsUserLoggedIn is set to true
            // even if it was false before.
            IsUserLoggedIn = !message.bSuccess;

            sendPortalClientLogout(evemnt, message.sErrorMessage);
        }

        public void OnPortalOrderMessageArrived(SiSPortalComOrder data)
        {
            // The log line dereferences data and its m_infoFile, so both must be non-null for the
            // order to reach the queue.
            SiCLogger.Debug($"PortalOrderMessageArrived with File: {data.m_infoFile.m_sFileName}");
            messageQueuePortalOrderData.Enqueue(data);
        }

        private void _portalController_SendControlResponse(SiEPortalControlMessage msg, string portalClientId)
        {
            // In 3D preview, a stop-3D-model receive-order response goes out first. The converted
            // control response is always sent after it.
            if (guiState == GuiState.Preview3DModel)
            {
                //f you stop an order during 3d review mode
                sendPortalReceiveOrderResponse(SiEPortalReceiveOrderEvent.PORTAL_RECEIVE_ORDER_STOP_3DMODEL, portalClientId);
            }

            SiCLogger.Debug($"ControlResponse sent to core: {msg}");
            sendPortalControlResponse(SiCPortalDataConverter.Convert(msg), portalClientId);
        }

        /// <summary>
        /// The method contains no await, so it runs to the end on the caller's thread and returns a
        /// completed task. Client types not listed in the switch are ignored.
        /// </summary>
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
                    if (visibilityMode == SiEPortalVisibilityMode.SI_PORTAL_VISIBILITY_MODE_VISIBLE)
                    {
                        // transfer environment data to client app
                        SiCPortalEnvironmentData environmentData = new SiCPortalEnvironmentData();
                        // The client gets current environment data each time it is shown, before
                        // its control is placed on the layer.
                        SiCPortalDataConverter.Convert_EnvironmentToClient(environmentData);
                        this.portalController.PassEnvironmentDataToClient(environmentData);

                        // Reset StepMenu Parameter to standard if portalclient was deactivated during session
                        if (stepMenuProxy.IsEnabled)
                        {
                            // The menu key is restored to the secondary step menu slot, but only
                            // while the proxy is enabled.
                            stepMenuProxy.GuiElementKey = new SiCStepMenuPositionKey(new SiCMenuKey(SiEMenuTarget.Guis_SecondaryStepmenu));
                        }

                        // The Contains test keeps the control from being added twice, and the hide
                        // branch relies on it too. Both assume getMainPortalGuiControl returns the
                        // same control on every call.
                        if (!SiCConfigurationLayerManager.Instance.Items.Contains(this.getMainPortalGuiControl()))
                        {
                            SiCConfigurationLayerManager.Instance.Items.Add(this.getMainPortalGuiControl());

                            // The chat icon is only set when the control was newly added. For
                            // example, a logged-in DIRECT_ORDER_CLIENT enables the icon, while
                            // PROFILE_CLIENT or a logged-out user disables it.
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
                        // With this option on, every dock icon stays enabled only if it is
                        // currently selected. The hide branch does not undo this. The step runs on
                        // every visible request, even when the control was already present.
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
                        // Hiding removes the shared control and enables the chat icon again
                        // whatever the login state is. If the control is absent, nothing changes.
                        if (SiCConfigurationLayerManager.Instance.Items.Contains(this.getMainPortalGuiControl()))
                        {
                            SiCConfigurationLayerManager.Instance.Items.Remove(this.getMainPortalGuiControl());
                            PortalChatIconController(true);
                        }
                    }

                    break;
                // The chat lives on the adorner layer, not the configuration layer.
                // IsPortalChatVisible and the client notification only change when the layer
                // actually gains or loses the control, so repeated requests have no effect.
                case SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_PATIENTDATACHAT:
                    if (visibilityMode == SiEPortalVisibilityMode.SI_PORTAL_VISIBILITY_MODE_VISIBLE)
                    {
                        if (!SiCAdornerLayerItemsManager.Instance.Contains(this.getMainChatGuiControl()))
                        {
                            SiCAdornerLayerItemsManager.Instance.Add(this.getMainChatGuiControl());
                            this.IsPortalChatVisible = true;

                            this.portalController.PassVisibilityToClient(SiEPortalVisibilityMode.SI_PORTAL_VISIBILITY_MODE_VISIBLE, SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_PATIENTDATACHAT);
                        }
                    }
                    else
                    {
                        if (SiCAdornerLayerItemsManager.Instance.Contains(this.getMainChatGuiControl()))
                        {
                            SiCAdornerLayerItemsManager.Instance.Remove(this.getMainChatGuiControl());
                            this.IsPortalChatVisible = false;

                            this.portalController.PassVisibilityToClient(SiEPortalVisibilityMode.SI_PORTAL_VISIBILITY_MODE_HIDDEN, SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_PATIENTDATACHAT);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Nothing happens when Data is null. The chat flag is cleared only after every client has
        /// logged out. Because the method is async void, an exception after the await does not
        /// reach the caller.
        /// </summary>
        protected async void OnMessageQueueLogoutData_ProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIPortalLogoutData> args)
        {
            if (args.Data != null)
            {
                await portalController.LogoutAllClientsAsync();
                IsPortalChatVisible = false;
            }
        }

        private async Task<SiEPortalControlMessage> initPortalClientAsync(SiSMessageGUIPortalControlData data)
        {
            // Resetting the flag lets the first order result after this initialization be reported
            // to the core again.
            isOrderSentToCore = false;

            if (!isPortalControllerInitialized)
            {
                isPortalControllerInitialized = true;
            }
            SiCPortalEnvironmentData environmentData = new SiCPortalEnvironmentData();
            SiCPortalDataConverter.Convert_EnvironmentToClient(environmentData);

            // savedControlData is replaced on each call. The error messages below read the
            // download folder from it.
            savedControlData = new SiCPortalControlData();
            SiCPortalDataConverter.ConvertControlDataCerecToClient(data, savedControlData);

            SiEPortalControlMessage controlResult = SiEPortalControlMessage.NONE;


            SiSLockInterfaceData newUILock = new SiSLockInterfaceData();
            // The Connect lock with Own flags is held while the controller initializes. The cast
            // at 244 needs the main window to be a SiCCommonMainWindow, or win is null and the
            // assignment throws.
            newUILock.eID = ELockInterfaceID.Connect;

            newUILock.eFlags = ELockInterfaceFlags.Own;

            SiCCommonMainWindow win = Application.Current.MainWindow as SiCCommonMainWindow;
            win.UiLock = newUILock;

            try
            {
                // Dispatcher.Invoke blocks until the delegate returns its task, and that task is
                // awaited here, so controlResult is set and the chat visibility toggle is done
                // before going on. An exception from Initialize reaches the catch below.
                await (Task)Application.Current.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Func<Task>(async () =>
                {
                    // A standalone chat session initializes with the chat control and then toggles
                    // the chat. If IsPortalChatVisible is false, a VISIBLE request adds the chat;
                    // if it is true, a HIDDEN request removes it. All other session types
                    // initialize with the portal control and change no visibility.
                    switch (data.m_infoConfigGui.m_ePortalManagerSessionType)
                    {
                        case SiEPortalManagerSessionType.SI_PORTAL_MANAGER_SESSION_TYPE_STANDALONE_PATIENTDATACHAT:
                            controlResult = portalController.Initialize(savedControlData, environmentData, getMainChatGuiControl());
                            await _portalController_OnRequestVisibilityAsync(IsPortalChatVisible ? SiEPortalVisibilityMode.SI_PORTAL_VISIBILITY_MODE_HIDDEN : SiEPortalVisibilityMode.SI_PORTAL_VISIBILITY_MODE_VISIBLE, SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_PATIENTDATACHAT);
                            break;
                        default:
                            controlResult = portalController.Initialize(savedControlData, environmentData, getMainPortalGuiControl());
                            break;
                    }

                    return;
                }));
            }
            catch (Exception e)
            {
                SiCLogger.Warning("Exception occured initializing portal client: {0}", e.ToString());
                controlResult = SiEPortalControlMessage.LOAD_DLL_FAILED;
            }
            

            // The lock is changed to Prog flags after initialization, whether it succeeded, failed
            // or threw.
            win.UiLock = new SiSLockInterfaceData { eID = ELockInterfaceID.Connect, eFlags = ELockInterfaceFlags.Prog };

            // Any result other than LOAD_DLL_SUCCESS, LOAD_DLL_FAILED or LOAD_DLL_NOT_FOUND
            // reaches the inner default and throws ArgumentOutOfRangeException. An initialization
            // that threw is answered as LOAD_DLL_FAILED.
            switch (controlResult)
                {
                // On success the result is returned without a message or close request.
                case SiEPortalControlMessage.LOAD_DLL_SUCCESS:
                    break;
                default:
                    string errorMessage;
                        switch (controlResult)
                        {
                            case SiEPortalControlMessage.LOAD_DLL_FAILED:
                            // The text is the translated string, a space, the download folder and
                            // the DLL file name. For example, folder D:\Dl gives the translation
                            // followed by " D:\Dl\Evvovik.PortalClient.dll".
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

                        // Each error text contains the DLL file name, so this test passes for
                        // every failure that gets here. The user sees the box, a close request
                        // goes to the core, and the failure code is returned.
                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                        SiSMessageBoxData messageData = new SiSMessageBoxData();
                        messageData.sCaption = SiCLanguageManager.TranslateString("IDS_Attention", "");
                        messageData.sText = errorMessage;
                        SiCMessageBoxWindow.Show(null, messageData, IntPtr.Zero, false, null);
                        sendPortalControlResponse(SiEPortalControlMessage.CLOSE_APPLICATION_REQUEST, data.sPortalClientId);
                        return (controlResult);
                    }

                    break;
            }
            return (controlResult);
        }

        private void _portalController_OnStepMenuAction(SiCPortalStepMenuItem item)
        {
            // sfunc is only used by UPDATEDATADATA to find the existing item. ADD_OR_CHANGE
            // converts the type again itself.
            SiEMenuItemFunction sfunc = SiCPortalDataConverter.ConvertStepmenuClientToCerec(item.Type);
            switch (item.DoAction)
            {
                case SiEPortalStepMenuItemAction.ADD_OR_CHANGE:
                {
                    // The proxy menu joins the step menu manager once, on the first item the
                    // client adds.
                    if (!SiCStepMenuManager.Instance.StepMenus.Contains(stepMenuProxy))
                    {
                        SiCStepMenuManager.Instance.StepMenus.Add(stepMenuProxy);
                    }

                    // The item starts grey, and its function comes from the client type converted
                    // to the shell's menu item function.
                    SiCStepMenuItemProxy<SiEMenuItemFunction> cimi = new SiCStepMenuItemProxy<SiEMenuItemFunction>(SiCPortalDataConverter.ConvertStepmenuClientToCerec(item.Type),SiEMenuItemFunction.PORTAL_FUNCTION_ITEM,  SiEStatebarStates.Grey);

                    SiCPortalStepMenuCommand scom = new SiCPortalStepMenuCommand();
                    scom.Type = item.Type;
                    // The selected command carries the client type and its selectable flag. Its
                    // execution is routed to scom_ExecuteCommandAsync, the same handler used by
                    // the Ok and Cancel commands.
                    scom.IsSelectable = item.IsSelectable;
                    scom.ExecuteAsyncCommand += scom_ExecuteCommandAsync;

                    // Text wins over Data. An empty or null Text makes the item show Data instead.
                    cimi.Data = String.IsNullOrEmpty(item.Text) ? item.Data : item.Text;
                    cimi.ConfirmCancelText = item.CancelText;
                    cimi.ConfirmOkText = item.OkText;
                    cimi.ImageOrBrush = item.ImageBrush;
                    cimi.Group = item.Group;

                    // Each flag the client sends is nullable. Only the values it sets override the
                    // item's defaults, and null leaves the default in place.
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
                    if (item.OkCommand != null)
                    {
                        SiCPortalStepMenuCommand scomOk = new SiCPortalStepMenuCommand();
                        // The client's Ok and Cancel values are cast to the portal step menu
                        // function enum and wrapped in their own commands.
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
                   
                    // Each ADD_OR_CHANGE appends a new item. A second add with the same type
                    // creates another entry and does not change the first.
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
                    // The item is looked up by its converted function. An update for an item that
                    // was never added is ignored.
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
                        // Shown data is replaced only when Text or Data yields a non-null value. A
                        // double in Data is also copied to NumData.
                        var data = (String.IsNullOrEmpty(item.Text) ? item.Data : item.Text);
                        if (data != null)
                        {
                            cimi.Data = data;
                        }
                        if (item.Data != null && item.Data is double)
                        {
                            cimi.NumData = (double) item.Data;
                        }

                        if (item.OkCommand != null)
                        {

                            SiCPortalStepMenuCommand scomOk = new SiCPortalStepMenuCommand();
                            scomOk.Type = (SiEPortalStepMenuItemFunction)item.OkCommand;
                            // In updates the Ok and Cancel commands also take IsSelectable, which
                            // the add branch does not set on them.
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
                            // The context bar follows the item's enabled state after the update:
                            // an enabled item is registered and a disabled one is unregistered.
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
                    // When the profile client clears its menu, the chat icon it had disabled is
                    // enabled again.
                    if (PortalClientType == SiEPortalClientType.PROFILE_CLIENT)
                    {
                        PortalChatIconController(true);
                    }

                    // Context bar options are unregistered before the items are cleared, because
                    // the loop needs each item's function and command.
                    foreach (var cmpsmi in stepMenuProxy.Items)
                    {
                        if (SiCContextBarManager.IsContextBarFunction(cmpsmi.MenuItemFunction))
                        {
                            SiCContextBarManager.Instance.UnregisterOption(cmpsmi.MenuItemFunction, cmpsmi.SelectedCommand);
                        }
                    }

                    stepMenuProxy.Items.Clear();

                    // The proxy menu leaves the step menu manager, so the next ADD_OR_CHANGE adds
                    // it back.
                    if (SiCStepMenuManager.Instance.StepMenus.Contains(stepMenuProxy))
                    {
                        SiCStepMenuManager.Instance.StepMenus.Remove(stepMenuProxy);
                    }
                    break;
                }
            }
        }

    /// <summary>
    /// A null order is ignored. Only the first order after an initialization has its result sent
    /// back as an order response. For example, with two orders after init, the first result is
    /// delivered and the second order is created but its result is dropped.
    /// </summary>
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

                    isOrderSentToCore = true;
                }
                else
                {
                    await portalController.CreateOrderAsync(orderData);
                }
            }
        }

        /// <summary>
        /// Copies the product name and version into the portal product info and builds the
        /// controller from it. Every handler that uses portalController depends on this having run.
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

        /// <summary>
        /// The chat and its icon control always get the same enabled state together.
        /// </summary>
        private void PortalChatIconController(bool IsEnabled)
        {
            SiCPortalChat.Instance.IsEnabled = IsEnabled;
            SiCPortalChatIconControl.Instance.IsEnabled = IsEnabled;
        }
    }
}
