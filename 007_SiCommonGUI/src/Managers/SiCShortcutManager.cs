namespace SiCommonGUI.Managers;

using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Commands.WorkflowMessage.Level2;
using FenraNo;
using FenraNo.Bindings;
using FenraNo.Diagnostics;
using FenraNo.Helper;
using FenraNo.Manager;
using SiCommonGUI.Diagnostics;
using Commands.UI;

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

/// <summary>
/// The command manager routs the application commands and the application shortcuts.
/// Every Command has a unique global translated key and a shortcut key.
/// </summary>
[SiCLuaAutoRegister("cadcam")]
public class SiCShortcutManager
{
    #region Fields

    /// <summary>
    /// Contains all defined shortcuts
    /// </summary>
    private Dictionary<object, SiCKeyGesture> _dictDefinedShortcuts = new()
    {
        //Shortcuts on TabController
        { SiCWFM1Tabs.CloseCaseActivate, new SiCKeyGesture(Key.N, ModifierKeys.Control) },
        { SiCWFM1Tabs.Save, new SiCKeyGesture(Key.S, ModifierKeys.Control) },
        { SiCWFM1Tabs.SaveAs, new SiCKeyGesture(Key.S, ModifierKeys.Alt | ModifierKeys.Control) },
        { SiCWFM2Administration.ImportCase, new SiCKeyGesture(Key.I, ModifierKeys.Control) },
        { SiCWFM2Administration.ExportCase, new SiCKeyGesture(Key.E, ModifierKeys.Control) },
        { SiCWFM1Tabs.QuitRequest, new SiCKeyGesture(Key.Q, ModifierKeys.Control) },

        { SiCWFM1Tabs.HelpActivate, new SiCKeyGesture(Key.F1) },
        { SiCWFM1Tabs.AdministrationActivate, new SiCKeyGesture(Key.F1, ModifierKeys.Control) },
        { SiCWFM1Tabs.AcquisitionActivate, new SiCKeyGesture(Key.F2, ModifierKeys.Control) },
        { SiCWFM1Tabs.MarginActivate, new SiCKeyGesture(Key.F3, ModifierKeys.Control) },
        { SiCWFM1Tabs.RestorationActivate, new SiCKeyGesture(Key.F4, ModifierKeys.Control) },
        { SiCWFM1Tabs.MillActivate, new SiCKeyGesture(Key.F5, ModifierKeys.Control) },
        { SiCWFM1Tabs.PortalActivate, new SiCKeyGesture(Key.F4, ModifierKeys.Control) },
        { SiCWFM1Tabs.ConfigurationActivate, new SiCKeyGesture(Key.F2, ModifierKeys.Alt) },
        { SiCWFM1Tabs.StackCollectActivate, new SiCKeyGesture(Key.F1, ModifierKeys.Control) },
        { SiCWFM1Tabs.StackDesignActivate, new SiCKeyGesture(Key.F2, ModifierKeys.Control) },
        { SiCWFM1Tabs.StackMillActivate, new SiCKeyGesture(Key.F3, ModifierKeys.Control) },

        { SiCNavigation.ToggleContentLayer, new SiCKeyGesture(Key.C, ModifierKeys.Alt) },
        { SiCNavigation.ToggleForegroundLayer, new SiCKeyGesture(Key.F, ModifierKeys.Alt) },
        { SiCNavigation.ToggleBackgroundLayer, new SiCKeyGesture(Key.B, ModifierKeys.Alt) },
        { SiCNavigation.ToggleDisplayOptions, new SiCKeyGesture(Key.O, ModifierKeys.Alt | ModifierKeys.Control) },
        { SiCNavigation.ToggleDisplayFps, new SiCKeyGesture(Key.F, ModifierKeys.Alt | ModifierKeys.Control) },
        { SiCNavigation.ToggleFullscreen, new SiCKeyGesture(Key.F11) },

        { SiCNavigation.ToggleRessource, new SiCKeyGesture(Key.R, ModifierKeys.Alt | ModifierKeys.Control) },

        //Shortcuts on InGui Menus
        { SiEMenuItemFunction.SAMOptimizationActivate, new SiCKeyGesture(Key.Return) },
        { SiEMenuItemFunction.SAMOptimizationDeactivate, new SiCKeyGesture(Key.Escape) },

        { SiEMenuItemFunction.SAMMarginLineActivate, new SiCKeyGesture(Key.Return) },
        { SiEMenuItemFunction.SAMMarginLineDeactivate, new SiCKeyGesture(Key.Escape) },

        { SiEMenuItemFunction.SAPOptimizationActivate, new SiCKeyGesture(Key.Return) },
        { SiEMenuItemFunction.SAPOptimizationDeactivate, new SiCKeyGesture(Key.Escape) },

        { SiEMenuItemFunction.SAPMarginLineActivate, new SiCKeyGesture(Key.Return) },
        { SiEMenuItemFunction.SAPMarginLineDeactivate, new SiCKeyGesture(Key.Escape) },

        { SiEMenuItemFunction.SATestActivation, new SiCKeyGesture(Key.Return) },

        { SiEMenuItemFunction.SLAMeasureHeightActivate, new SiCKeyGesture (Key.F9) },
        { SiEMenuItemFunction.SLAFittingActivate, new SiCKeyGesture (Key.F6) },

        { SiEMenuItemFunction.EDTRemoveAllExceptRootTeeth, new SiCKeyGesture (Key.F9) },  
        { SiEMenuItemFunction.EDTReset, new SiCKeyGesture (Key.F6) },      

        { SiEMenuItemFunction.SDTRemoveAllExceptRootTeeth, new SiCKeyGesture (Key.F9) },
        { SiEMenuItemFunction.SDTReset, new SiCKeyGesture (Key.F6) },      

        { SiEMenuItemFunction.PIPRemoveAllExceptRootTeeth, new SiCKeyGesture (Key.F9) },
        { SiEMenuItemFunction.PIPReset, new SiCKeyGesture (Key.F6) },      

        { SiEMenuItemFunction.MBT_RemoveAllExceptRootTeeth, new SiCKeyGesture (Key.F9) },
        { SiEMenuItemFunction.MBT_Reset, new SiCKeyGesture (Key.F6) },      

        { SiEMenuItemFunction.DCDesignRemoveAllExceptRootTeeth, new SiCKeyGesture (Key.F9) },
        { SiEMenuItemFunction.DCDesignReset, new SiCKeyGesture (Key.F6) },      

        { SiEMenuItemFunction.SSIPRemoveAllExceptRootTeeth, new SiCKeyGesture (Key.F9) },
        { SiEMenuItemFunction.SSIPReset, new SiCKeyGesture (Key.F6) },                  

        //Shortcuts on Sidebar
        { SiESelectionTarget.View, new SiCKeyGesture(Key.V, ModifierKeys.Alt) },
        { SiESelectionTarget.Teeth, new SiCKeyGesture(Key.T, ModifierKeys.Alt) },
        { SiESelectionTarget.Margin, new SiCKeyGesture(Key.D, ModifierKeys.Alt) },
        { SiESelectionTarget.Table, new SiCKeyGesture(Key.A, ModifierKeys.Alt) },

        { SiESelectionTarget.Gingiva, new SiCKeyGesture(Key.L, ModifierKeys.Alt) },
        { SiESelectionTarget.Scan, new SiCKeyGesture(Key.V, ModifierKeys.Alt) },

        { SiESelectionTarget.MillOcclusion, new SiCKeyGesture(Key.Q, ModifierKeys.Alt) },
        { SiESelectionTarget.MillRest, new SiCKeyGesture(Key.R, ModifierKeys.Alt) },
        { SiESelectionTarget.MillCervical, new SiCKeyGesture(Key.C, ModifierKeys.Alt) },

        { SiEViewOptionsItemType.View3, new SiCKeyGesture(Key.NumPad3, ModifierKeys.Control) },
        { SiEViewOptionsItemType.View6, new SiCKeyGesture(Key.NumPad5, ModifierKeys.Control) },
        { SiEViewOptionsItemType.View2, new SiCKeyGesture(Key.NumPad2, ModifierKeys.Control) },
        { SiEViewOptionsItemType.View9, new SiCKeyGesture(Key.NumPad9, ModifierKeys.Control) },
        { SiEViewOptionsItemType.View7, new SiCKeyGesture(Key.NumPad7, ModifierKeys.Control) },
        { SiEViewOptionsItemType.View1, new SiCKeyGesture(Key.NumPad1, ModifierKeys.Control) },
        { SiEViewOptionsItemType.View8, new SiCKeyGesture(Key.NumPad8, ModifierKeys.Control) },

        //Shortcuts on Nav
        { SiESidePanelItemType.Preparations, new SiCKeyGesture(Key.O, ModifierKeys.Control) },
        { SiESidePanelItemType.SelectDie, new SiCKeyGesture(Key.O, ModifierKeys.Control) },
        { SiESidePanelItemType.SelectMount, new SiCKeyGesture(Key.M, ModifierKeys.Control) },
        { SiESidePanelItemType.Mounts, new SiCKeyGesture(Key.M, ModifierKeys.Control) },
        { SiESidePanelItemType.SelectMillMaterial, new SiCKeyGesture(Key.C, ModifierKeys.Control) },
        { SiESidePanelItemType.Milling, new SiCKeyGesture(Key.D, ModifierKeys.Control) },
        { SiESidePanelItemType.POCComponentSetup, new SiCKeyGesture(Key.T, ModifierKeys.Control) },
        { SiESidePanelItemType.Orders, new SiCKeyGesture(Key.G, ModifierKeys.Control) },
        { SiESidePanelItemType.Sharing, new SiCKeyGesture(Key.M, ModifierKeys.Alt | ModifierKeys.Control) },

        { SiESidePanelItemType.SelectEquipment, new SiCKeyGesture(Key.M, ModifierKeys.Control) },
        { SiESidePanelItemType.Layer, new SiCKeyGesture(Key.U, ModifierKeys.Control) },
        { SiESidePanelItemType.Landmarks, new SiCKeyGesture(Key.L, ModifierKeys.Control) },
        { SiESidePanelItemType.FinalContours, new SiCKeyGesture(Key.B, ModifierKeys.Control) },

        //Shortcuts on Toolbar
        { SiEBagelItemType.CopyTeethClear, new SiCKeyGesture(Key.C, ModifierKeys.Alt) },
        { SiEBagelItemType.ActionActivate, new SiCKeyGesture(Key.E, ModifierKeys.Alt) },
        { SiEBagelItemType.Fitting, new SiCKeyGesture(Key.F, ModifierKeys.Alt) },
        { SiEBagelItemType.FittingSmooth, new SiCKeyGesture(Key.F, ModifierKeys.Alt) },
        { SiEBagelItemType.Finalize, new SiCKeyGesture(Key.M, ModifierKeys.Alt) },
        { SiEBagelItemType.DentalLabExchange, new SiCKeyGesture(Key.H, ModifierKeys.Alt) },
        { SiEBagelItemType.Reconstruction, new SiCKeyGesture(Key.R, ModifierKeys.Alt) },
        { SiEBagelItemType.GuidedErosion, new SiCKeyGesture(Key.S, ModifierKeys.Alt) },

        { SiEBagelItemType.SawingLingualUnconsumedOcclusalDesign, new SiCKeyGesture(Key.R, ModifierKeys.Alt) },
        { SiEBagelItemType.SawingBuccalUnconsumedOcclusalDesign, new SiCKeyGesture(Key.B, ModifierKeys.Alt) },
        { SiEBagelItemType.SawingLingualConsumedOcclusalDesign, new SiCKeyGesture(Key.X, ModifierKeys.Alt) },
        { SiEBagelItemType.SawingBuccalConsumedOcclusalDesign, new SiCKeyGesture(Key.N, ModifierKeys.Alt) },

        { SiEBagelItemType.SOComponentSetup, new SiCKeyGesture(Key.L, ModifierKeys.Alt) },
        { SiEBagelItemType.POComponentSetup, new SiCKeyGesture(Key.O, ModifierKeys.Alt) },
        { SiEBagelItemType.MBTComponentSetup, new SiCKeyGesture(Key.M, ModifierKeys.Alt) },
        { SiEBagelItemType.DCComponentSetup, new SiCKeyGesture(Key.S, ModifierKeys.Alt) },
        { SiEBagelItemType.Cleanup, new SiCKeyGesture(Key.C, ModifierKeys.Alt) },
        { SiEBagelItemType.TestFit, new SiCKeyGesture(Key.E, ModifierKeys.Alt) },
        { SiEBagelItemType.Models, new SiCKeyGesture(Key.I, ModifierKeys.Alt) },
        { SiEBagelItemType.MillPathGeneration, new SiCKeyGesture(Key.P, ModifierKeys.Alt) },

        { SiEBagelItemType.OrderShade, new SiCKeyGesture(Key.U, ModifierKeys.Alt) },

        //EditingOverlay
        { SiEToolAidFunction.DeleteMarkedTeeth, new SiCKeyGesture(Key.Z, ModifierKeys.Control) },
        { SiEToolAidFunction.ReAddLastDeleteTeeth, new SiCKeyGesture(Key.Y, ModifierKeys.Control) },
        { SiEToolAidFunction.ZoomToDefaultView, new SiCKeyGesture(Key.D0, ModifierKeys.Alt) },
        { SiEToolAidFunction.ResetActivMargins, new SiCKeyGesture(Key.Z, ModifierKeys.Alt | ModifierKeys.Control) },

        // SiEShortcutAction entries
        { SiEShortcutAction.Mode_Shift, new SiCKeyGesture(Key.None, ModifierKeys.Shift, SiEActivationTrigger.Permanent) },
        { SiEShortcutAction.Mode_Ctrl, new SiCKeyGesture(Key.None, ModifierKeys.Control, SiEActivationTrigger.Permanent) },
        { SiEShortcutAction.SelectAll, new SiCKeyGesture(Key.A, ModifierKeys.Control) },
        { SiEShortcutAction.Deselect, new SiCKeyGesture(Key.Escape) }
    };

    /// <summary>
    /// Contains all currently used registered shortcuts
    /// </summary>
    private Dictionary<object, SiCWeakInputBinding> _dictUsedShortcuts = new();

    /// <summary>
    /// Contains all keyGestures that are pressed
    /// </summary>
    private List<KeyValuePair<object, SiCKeyGesture>> _pressedKeyGestures;

    private static SiCShortcutManager _instance;

    #endregion

    #region Constructor / Destructor

    /// <summary>
    /// Private constructor
    /// </summary>
    private SiCShortcutManager()
    {
        // On this hardware the confirm and cancel functions of these menus move from Return/Escape
        // to F8 and F7. The entries are overwritten in place, so this has to run before any
        // command is registered: a gesture is read from the dictionary only when its binding is
        // created.
        if (SiCHWRecognizer.IsACTwo())
        {
            Key spaceTimKey = Key.F8;
            Key sirirKey = Key.F7;
            // Each key gets its own new gesture instance. The same key combination can be defined
            // for several keys, and only the registered ones are bound.
            _dictDefinedShortcuts[SiEMenuItemFunction.SAMOptimizationActivate] = new SiCKeyGesture(spaceTimKey);
            _dictDefinedShortcuts[SiEMenuItemFunction.SAMOptimizationDeactivate] = new SiCKeyGesture(sirirKey);

            _dictDefinedShortcuts[SiEMenuItemFunction.SAMMarginLineActivate] = new SiCKeyGesture(spaceTimKey);
            _dictDefinedShortcuts[SiEMenuItemFunction.SAMMarginLineDeactivate] = new SiCKeyGesture(sirirKey);

            _dictDefinedShortcuts[SiEMenuItemFunction.SAPOptimizationActivate] = new SiCKeyGesture(spaceTimKey);
            _dictDefinedShortcuts[SiEMenuItemFunction.SAPOptimizationDeactivate] = new SiCKeyGesture(sirirKey);

            _dictDefinedShortcuts[SiEMenuItemFunction.SAPMarginLineActivate] = new SiCKeyGesture(spaceTimKey);
            _dictDefinedShortcuts[SiEMenuItemFunction.SAPMarginLineDeactivate] = new SiCKeyGesture(sirirKey);

            _dictDefinedShortcuts[SiEMenuItemFunction.SATestActivation] = new SiCKeyGesture(spaceTimKey);
        }

        // The manager is a singleton that is never torn down, so these subscriptions last as long
        // as the keyboard manager raises events.
        SiCKeyboardManager.Instance.PreviewKeyUp += SiCKeyboardManager_PreviewKeyUp;
        SiCKeyboardManager.Instance.PreviewKeyDown += SiCKeyboardManager_PreviewKeyDown;

        // The list holds the held action shortcuts between their key down and key up events. Press
        // and release handlers read it, so it must exist before the first key event is handled.
        _pressedKeyGestures = [];
    }

    #endregion

    #region Properties

    /// <summary>
    /// Returns the shortcut manager instance
    /// </summary>
    public static SiCShortcutManager Instance
    {
        get
        {
            InitInstance();

            return _instance;
        }
    }

    /// <summary>
    /// Initializes the shortcut manager instance
    /// </summary>
    public static void InitInstance()
    {
        // Creation and message registration happen together, so the message handler is registered
        // once for each instance.
        if (_instance is null)
        {
            _instance = new SiCShortcutManager();
            _instance.Register();
        }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Registers the interested messages.
    /// </summary>
    private void Register()
    {
        // Other components announce which action shortcuts they use through this message. Only
        // announced actions are reported on key press.
        SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIShortcutAction)).Register(new SiCAPIMessageHandler<SiSMessageGUIShortcutActionData>.MsgDelegate(OnMessageGuiShortcutAction));
    }

    /// <summary>
    /// Unregisters the interested messages.
    /// </summary>
    public void Unregister()
    {
        SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIShortcutAction)).Unregister(new SiCAPIMessageHandler<SiSMessageGUIShortcutActionData>.MsgDelegate(OnMessageGuiShortcutAction));
    }

    /// <summary>
    /// Handler for SiCAPIMessageGUIShortcutAction
    /// </summary>
    /// <param name="p_rData">data</param>
    private void OnMessageGuiShortcutAction(SiSMessageGUIShortcutActionData p_rData)
    {
        if (p_rData.m_eMode == SiERegisterMode.Add)
        {
            if (!_dictUsedShortcuts.ContainsKey(p_rData.m_eAction))
            {
                // A null value marks the action as in use without any window binding.
                // GetInputBindingForKey returns null for such an entry, the same as for an unknown
                // key.
                _dictUsedShortcuts.Add(p_rData.m_eAction, null);
            }
        }
        else if (p_rData.m_eMode == SiERegisterMode.Remove)
        {
            // Removing a key that is not present returns false and does not throw, so a repeated
            // Remove has no effect.
            _ = _dictUsedShortcuts.Remove(p_rData.m_eAction);
        }
    }

    /// <summary>
    /// Send new wfa shortcut action message
    /// </summary>
    /// <param name="currentAction"> action</param>
    /// <param name="activationMode">activationmode, default is key_down</param>
    private void SendMessageWFAShortcutAction(SiEShortcutAction currentAction, SiEActivationMode activationMode = SiEActivationMode.KeyDown)
    {
        SiSMessageWFAShortcutActionData shortcut = new()
        {
            m_eAction = currentAction,
            m_eCurrentActivationMode = activationMode,
        };

        new SiCAPIMessageWFAShortcutAction(shortcut).Post();
    }

    /// <summary>
    ///   Internal method for registering application commands or shortcuts.
    ///   A command with same key will be overwritten.
    ///   If the command is NULL the shortcut will unregistered.
    /// </summary>
    /// <param name="key">The key of the command.</param>
    /// <param name="rCommand">The routed command.</param>
    private bool RegisterShortcutInternal(object key, ICommand rCommand)
    {
        //Get the weak input binding if already registered with the defined key.
        SiCWeakInputBinding rWIB = GetInputBindingForKey(key);

        //Check if the weak input binding is not null. That means that there are already registered InputBindings for the parameter key.
        if (rWIB is not null)
        {
            //Check if the command which allready registered in the existing InputBinding is the same as in the parameter.
            //If this is true nothing should be done.
            if (rWIB.CompareCommand(rCommand))
            {
                _ = SiCAPIMessageLogger.IsMessageLoggingEnabled;

                // The same command is already bound, so registering it again neither rebinds it
                // nor adds a second binding.
                return true;
            }
            else //The parameter key is registered for another command
            {
                _ = SiCAPIMessageLogger.IsMessageLoggingEnabled;

                //Unregister the old InputBindings
                UnregisterShortcutInternal(key);
            }
        }
        //Get the KeyGesture by the defined key
        SiCKeyGesture rGesture = GetGestureForKey(key);

        //Check if a KeyGesture is defined for the parameter
        if (rGesture is not null)
        {
            // An entry without a binding, left by a GUI shortcut message, is replaced here.
            _ = _dictUsedShortcuts.Remove(key);
            //Create a new InputBinding and add the command and the KeyGesture.
            AddInputBinding(key, rCommand, rGesture);

            // True means a binding was created. False below means no gesture is defined for the
            // key, so nothing was bound.
            return true;
        }

        return false;
    }

    /// <summary>
    ///   Internal method for unregistering application commands or shortcuts.
    /// </summary>
    /// <param name="p_rKey">The key of the command.</param>
    /// <param name="p_rCommand">(Optional) The routed command.</param>
    private void UnregisterShortcutInternal(object p_rKey, ICommand p_rCommand = null)
    {
        if (p_rKey is null)
        {
            throw new ArgumentNullException("key");
        }

        //Get the weak input binding if already registered with the defined key.
        SiCWeakInputBinding rWIB = GetInputBindingForKey(p_rKey);

        //Check if the weak input binding is not null. That means that there are already registered InputBindings for the parameter key.
        if (rWIB is not null)
        {
            //Check if the parameter command is not null. That means it should be checked if the command which allready registered in the existing
            //InputBinding is the same as in the parameter. If this is false nothing should be done.
            if (p_rCommand is not null && !rWIB.CompareCommand(p_rCommand))
            {
                // When a command is given and the key is bound to a different command, the binding
                // belongs to someone else and is left alone.
                return;
            }

            //Remove the existing InputBindings.
            RemoveInputBinding(p_rKey, rWIB);
        }
    }

    /// <summary>
    /// Adds a new input binding for the defined key an the kesGesture to the all windows in this application
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="command">The command.</param>
    /// <param name="gesture">The keyGesture.</param>
    private void AddInputBinding(object key, ICommand command, SiCKeyGesture gesture)
    {
        //Create a new SiCWeakInputBinding for the defined Gesture and the command.
        SiCWeakInputBinding rWIB = new(command, gesture);

        //Add the new SiCWeakInputBinding
        AddInputBinding(key, rWIB);
    }

    /// <summary>
    /// Adds a new input binding for the defined key an the kesGesture to the all windows in this application
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="binding">The input binding.</param>
    private void AddInputBinding(object key, SiCWeakInputBinding binding)
    {
        if (key is null)
        {
            throw new ArgumentNullException("key");
        }

        if (binding is null)
        {
            throw new ArgumentNullException("binding");
        }

        //Get all windows of the application
        foreach (Window rWindow in Application.Current.Windows)
        {
            //Usually the window's input bindings collection should not be null, but there is sometimes a ridiculous behavior: a ReviewPage can have an "IsActive" prop = true,
            //although its CustomInputBindingManager's windows list is empty.
            if (rWindow is not null && rWindow.InputBindings is not null)
            {
                // The binding is added only to the windows that are open now. A window opened
                // later does not get it from here.
                rWindow.InputBindings.Add(binding);
            }
        }

        // Dictionary.Add throws if the key is already present, so callers must remove an existing
        // entry first.
        _dictUsedShortcuts.Add(key, binding);
    }

    /// <summary>
    /// Remvoes the input binding for the defined key from all windows in this application
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="binding">The input binding.</param>
    private void RemoveInputBinding(object key, SiCWeakInputBinding binding)
    {
        if (key is null)
        {
            throw new ArgumentNullException("key");
        }

        if (binding is null)
        {
            throw new ArgumentNullException("binding");
        }

        // Without a running application the windows are not touched, but the dictionary entry is
        // still removed. The key then counts as unregistered.
        if (Application.Current is not null && Application.Current.Dispatcher is not null)
        {
            foreach (Window rWindow in Application.Current.Windows)
            {
                //Usually the window's input bindings collection should not be null, but there is sometimes a ridiculous behavior: a ReviewPage can have an "IsActive" prop = true,
                //although its CustomInputBindingManager's windows list is empty.
                if (rWindow is not null && rWindow.InputBindings is not null)
                {
                    rWindow.InputBindings.Remove(binding);
                }
            }
        }

        //Remove the element from the dictionary
        _ = _dictUsedShortcuts.Remove(key);
    }

    /// <summary>
    /// Returns weak input binding for defined key.
    /// </summary>
    /// <param name="key">The key.</param>
    private SiCWeakInputBinding GetInputBindingForKey(object key)
    {
        //Check if the parameter key is registered in the dictionary. No -> return null!!!!
        if (!_dictUsedShortcuts.ContainsKey(key))
        {
            // A key with no entry has no binding, and null tells the caller to create one.
            return null;
        }

        //Get the binding for the parameter key
        SiCWeakInputBinding rWIB = _dictUsedShortcuts[key];

        //Check if the binding is not null. That means that there are registered command bindings for the parameter key
        if (rWIB is not null)
        {
            //Check if the binding is alive (command is not null and the input bindings can created an input gesture)
            if (!rWIB.IsAlive())
            {
                //Remove the not valid binding
                RemoveInputBinding(key, rWIB);

                // Bindings that are no longer alive are removed lazily, on the next lookup of
                // their key. The caller then treats the key as free.
                return null;
            }
        }

        return rWIB;
    }

    #endregion

    #region Public methods

    /// <summary>
    ///   Register an application command as shortcut.
    ///   Has to be called when the command is created.
    /// </summary>
    /// <param name="p_rCommand">The routed command.</param>
    public bool RegisterShortcut(ICommand p_rCommand)
    {
        // The command object itself is used as the lookup key, so it finds a gesture only if the
        // command is a key in the defined shortcuts.
        return RegisterShortcut(p_rCommand, p_rCommand);
    }

    /// <summary>
    ///   Register an command as shortcut.
    ///   Has to be called when the command is created.
    /// </summary>
    /// <param name="p_rKey">The key of the command.</param>
    /// <param name="p_rCommand">The routed command.</param>
    public bool RegisterShortcut(object p_rKey, ICommand p_rCommand)
    {
        bool bRetVal = false;

        if (p_rKey is null)
        {
            throw new ArgumentNullException("key");
        }

        if (p_rCommand is null)
        {
            throw new ArgumentNullException("command");
        }

        // Without an application or dispatcher, nothing is registered and the method returns
        // false.
        if (Application.Current is not null && Application.Current.Dispatcher is not null)
        {
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                // Invoke is synchronous, so bRetVal holds the real result when the method returns.
                _ = Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                                    new Action(() =>
                                    {
                                        bRetVal = RegisterShortcutInternal(p_rKey, p_rCommand);
                                    }));
            }
            else
            {
                bRetVal = RegisterShortcutInternal(p_rKey, p_rCommand);
            }
        }

        return bRetVal;
    }

    /// <summary>
    ///   Unregister an application command as shortcut.
    ///   Has to be called when the command is destroyed.
    /// </summary>
    /// <param name="p_rKey">The key of the command.</param>
    /// <param name="p_rCommand">The routed command.</param>
    public void UnregisterShortcut(object p_rKey, ICommand p_rCommand)
    {
        if (p_rKey is null)
        {
            throw new ArgumentNullException("key");
        }

        if (p_rCommand is null)
        {
            throw new ArgumentNullException("command");
        }

        if (Application.Current is not null && Application.Current.Dispatcher is not null)
        {
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                // BeginInvoke is asynchronous. When called off the UI thread, the method may
                // return before the binding is removed.
                _ = Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                    new Action(() =>
                                    {
                                        UnregisterShortcutInternal(p_rKey, p_rCommand);
                                    }));
            }
            else
            {
                UnregisterShortcutInternal(p_rKey, p_rCommand);
            }
        }
    }

    /// <summary>
    /// Returns the keyGestur for the defined key
    /// </summary>
    /// <param name="key">The key.</param>
    public SiCKeyGesture GetGestureForKey(object key)
    {
        // A null key makes the dictionary lookup throw ArgumentNullException. An unknown key
        // returns null.
        if (!_dictDefinedShortcuts.ContainsKey(key))
        {
            return null;
        }

        return _dictDefinedShortcuts[key];
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Handler for the keyControl PreviewKeyDown event
    /// Handles key event if Key is defined
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SiCKeyboardManager_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        foreach (KeyValuePair<object, SiCKeyGesture> keyGesture in _dictDefinedShortcuts)
        {
            // Only SiEShortcutAction entries are reported here as workflow messages. Other keys
            // act only through their window input bindings.
            if (keyGesture.Key is SiEShortcutAction && keyGesture.Value.Matches(sender, e))
            {
                // Only actions announced as used, or bound, are reported. A pressed but
                // unannounced action is ignored.
                if (_dictUsedShortcuts.ContainsKey(keyGesture.Key))
                {
                    // Permanent reports KeyDown when pressed and KeyUp when released. OnUp is
                    // reported in KeyUp mode already on press. OnDown sends nothing on press and
                    // reports on release in the default KeyDown mode.
                    switch (keyGesture.Value.CurrentActivationTrigger)
                    {
                        case SiEActivationTrigger.Permanent:
                             SendMessageWFAShortcutAction((SiEShortcutAction)keyGesture.Key);
                            break;
                        case SiEActivationTrigger.OnUp:
                             SendMessageWFAShortcutAction((SiEShortcutAction)keyGesture.Key, SiEActivationMode.KeyUp);
                            break;
                    }

                    // Keyboard auto-repeat raises key down again while the key is held. The list
                    // keeps each held gesture once, so analytics are logged once per press, while
                    // Permanent messages are sent on every repeat.
                    if (!_pressedKeyGestures.Contains(keyGesture))
                    {
                        _pressedKeyGestures.Add(keyGesture);

                        // The logged value is modifiers plus key. For example, Select All logs
                        // "Control+A", and Mode_Ctrl logs "Control+None".
                        SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "shortcut", new { shortcut = string.Format("{0}+{1}", keyGesture.Value.Modifiers, keyGesture.Value.CurrentKey), ActiveSubSystem = SiCLogger.ProductState?.ActiveSubSystem });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handler for the keyControl PreviewKeyUp event
    /// Handles key event if Key is defined
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SiCKeyboardManager_PreviewKeyUp(object sender, KeyEventArgs e)
    {
        // The loop runs backwards so that RemoveAt(i) does not shift the entries still to be
        // visited.
        for (int i = (_pressedKeyGestures.Count - 1); i >= 0; i--)
        {
            KeyValuePair<object, SiCKeyGesture> keyGesture = _pressedKeyGestures[i];
            // A gesture with a normal key ends when its key's release matches. A modifier-only
            // gesture (Key.None) ends on the first key up after which it no longer matches, that
            // is, once its modifier is up.
            if ((keyGesture.Value.CurrentKey != Key.None && keyGesture.Value.Matches(sender, e)) || (keyGesture.Value.CurrentKey == Key.None && !keyGesture.Value.Matches(sender, e)))
            {
                switch (keyGesture.Value.CurrentActivationTrigger)
                {
                    case SiEActivationTrigger.Permanent:
                        // A Permanent shortcut sends its KeyUp counterpart here, which ends the
                        // mode it started on key down.
                        SendMessageWFAShortcutAction((SiEShortcutAction)keyGesture.Key, SiEActivationMode.KeyUp);
                        break;
                    case SiEActivationTrigger.OnDown:
                    case SiEActivationTrigger.OnUp:
                        // OnDown and OnUp are both reported on release in the default KeyDown
                        // mode.
                        SendMessageWFAShortcutAction((SiEShortcutAction)keyGesture.Key);
                        break;
                }
                // After removal, the gesture can be pressed again and will be logged to analytics
                // again.
                _pressedKeyGestures.RemoveAt(i);
            }
        }
    }
    #endregion
}
