/*
 * Finds the application's main context bar once, then adds, updates and removes its items, running
 * that work on the WPF dispatcher thread. Items are keyed by enum values or by the tool-aid
 * function of a side-panel item. CreateItem turns each key type into an item type, a translated
 * label and a geometry resource looked up by name. RegisterOption reuses an existing item only
 * while it is visible and enabled, and rebuilds it otherwise. Side-panel registrations are also
 * kept as (key, selection target) pairs, so every item of one panel can be removed at once. The
 * class also pushes battery state, portal chat visibility, section locks and shrink signals to the
 * bar, and logs screen-lock events after a delay.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.CrystalLayer;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Diagnostics;
using SiCommonGUI.Helpers;
using FenraNo;
using FenraNo.Commands;
using FenraNo.CustomControls;
using FenraNo.Diagnostics;
using FenraNo.Manager;
using FenraNo.Position;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using SiCommonGUI.Controls;

namespace SiCommonGUI.Managers
{
    public class SiCContextBarManager
    {
        #region properties and fields

        /// <summary>
        /// Backing field for IsForceEnableContextBarCommands. Nothing in this class reads it apart
        /// from the property.
        /// </summary>
        private bool _isForceEnableContextBarCommands;
        /// <summary>
        /// Delay in milliseconds that HandleScreenLockCommand waits before it logs anything.
        /// </summary>
        private const int _LockScreenDelay = 1000;

        /// <summary>
        /// Created on the first call to Instance or InitInstance. This class never resets it, so
        /// the bar lookup in the constructor happens only once.
        /// </summary>
        private static SiCContextBarManager _instance;

        public bool IsForceEnableContextBarCommands
        {
            get
            {
                return _isForceEnableContextBarCommands;
            }

            set
            {
                // The setter acts only on a real change. CommandManager.InvalidateRequerySuggested
                // makes WPF re-evaluate CanExecute on bound commands, so setting the same value
                // again causes no requery.
                if (_isForceEnableContextBarCommands != value)
                {
                    _isForceEnableContextBarCommands = value;
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        /// <summary>
        /// Set only in the constructor. It stays null if no main window or no SiCContextBar existed
        /// when the singleton was created. The methods that use it check for null and then do
        /// nothing.
        /// </summary>
        public SiCContextBar MainContextBar { get; }

        #endregion properties and fields

        #region singleton

        /// <summary>
        ///  Singleton
        /// </summary>
        public static SiCContextBarManager Instance
        {
            get
            {
                // Every read of Instance goes through InitInstance, so the first reader creates
                // the singleton.
                InitInstance();
                return _instance;
            }
        }

        /// <summary>
        /// Calling this again does nothing. Calling it once the main window is built matters,
        /// because the constructor captures the bar only at creation.
        /// </summary>
        public static void InitInstance()
        {
            //create needed instances
            if (_instance == null)
            {
                _instance = new SiCContextBarManager();
            }
        }

        /// <summary>
        /// Handles the bar's screen-lock event. Other senders and null arguments are ignored. After
        /// the delay, e.Data true logs an analytics event tagged with the current subsystem name.
        /// False is logged as a failed clean-mode trigger.
        /// </summary>
        private async void HandleScreenLockCommand(object sender, SiCEventArgs<bool> e)
        {
            SiCContextBar ctx = sender as SiCContextBar;
            if (ctx != null && e != null)
            {
                bool isScreenLock = e.Data;
                // The subsystem is read after this await, so the log names the subsystem that is
                // current one second after the event, not the one current when it fired.
                await Task.Delay(_LockScreenDelay);

                if (isScreenLock)
                {
                    // The subsystem enum is cast to int and turned into a name string for the
                    // analytics payload.
                    string currentModul = SiCLogger.ProductState.GetStringSubsystem((int)SiCSubsystemManager.Instance.CurrentSubSystem);
                    SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "gui", "screen_lock", new { currentModul });
                }
                else
                {
                    SiCLogger.LogWithLoggerName(SiELogLevel.Error, SiCLogger.ProductLoggerName, "CleanMode trigger failed, TouchInputLock Process not found.", null, null, 0);
                }
            }
        }

        #endregion singleton

        #region "list" of items

        /// <summary>
        /// One pair per registered side-panel option: the item key (its tool-aid function) and the
        /// selection target it belongs to. UnregisterSidePanelItems uses this list to find every
        /// key of one target.
        /// </summary>
        private List<Tuple<object, SiESelectionTarget>> _registeredSidePanelItems = new List<Tuple<object, SiESelectionTarget>>();

        #endregion "list" of items

        #region constructor

        /// <summary>
        ///  privat contructor
        /// </summary>
        private SiCContextBarManager()
        {
            // Without a current application or main window, MainContextBar stays null for the life
            // of the singleton.
            if (Application.Current?.MainWindow != null)
            {
                //retrieve the root context bar object
                MainContextBar = SiCWpfHelper.FindVisualChild<SiCContextBar>(Application.Current.MainWindow);

                if (MainContextBar != null)
                {
                    // Register to created ScreenLockEvent
                    MainContextBar.NotifyScreenLockEvent += HandleScreenLockCommand;

                    // An empty string is passed as the fallback for the tooltip translation.
                    MainContextBar.LockScreenToolTip = SiCLanguageManager.TranslateString("IDS_ContextBar_LockScreenToolTip", string.Empty);

                    MainContextBar.PortalChat = SiCPortalChat.Instance;

                    MainContextBar.ServerStatus = SiCServerStatus.Instance;

                    MainContextBar.IsPortalChatVisible = SiCPortalManager.Instance.IsPortalChatVisible;
                }
            }

            // The subscription happens even when no bar was found. OnShrinkItems then returns at
            // once.
            SiCOverlapAvoidingPositioner.ShrinkItems += OnShrinkItems;
        }

        /// <summary>
        /// The event's sender carries the shrink state as a boxed bool. It is copied to every item
        /// in the left, center and right views.
        /// </summary>
        private void OnShrinkItems(object value, EventArgs e)
        {
            if (MainContextBar == null)
            {
                return;
            }
            foreach (SiCContextBarItem item in MainContextBar.ContextBarItemsViewLeft)
            {
                item.IsShrinked = (bool)value;
            }
            foreach (SiCContextBarItem item in MainContextBar.ContextBarItemsViewCenter)
            {
                item.IsShrinked = (bool)value;
            }
            foreach (SiCContextBarItem item in MainContextBar.ContextBarItemsViewRight)
            {
                item.IsShrinked = (bool)value;
            }
        }
        #endregion constructor

        /// <summary>
        /// Only SiSToolAidItemInfo items take part, keyed by their m_eToolAidFunction. Any other
        /// object is ignored. The option is registered on the bar first, then the (key, target)
        /// pair is recorded.
        /// </summary>
        public void RegisterSidePanelOption(object sidePanelItem, SiSMessageGUISelectionListData data)
        {
            object windowKey = null;
            if (sidePanelItem is SiSToolAidItemInfo)
            {
                windowKey = (sidePanelItem as SiSToolAidItemInfo)?.m_eToolAidFunction;
            }
            if (windowKey != null)
            {
                RegisterOption(windowKey, GetSidePanelCommand(sidePanelItem, data));
                SiESelectionTarget eKey = data.selectionListKey.GetTarget();
                Tuple<object, SiESelectionTarget> itemTuple = new Tuple<object, SiESelectionTarget>(windowKey, eKey);
                // Tuple equality compares both parts with Equals. Registering the same function
                // for target A twice leaves one entry; registering it for targets A and B leaves
                // two.
                if (!_registeredSidePanelItems.Contains(itemTuple))
                {
                    _registeredSidePanelItems.Add(new Tuple<object, SiESelectionTarget>(windowKey, eKey));
                }
            }
        }

        /// <summary>
        /// Removes the bar item, then drops every recorded pair with this key, whatever its target.
        /// </summary>
        public void UnregisterSidePanelOption(object sidePanelItem)
        {
            object itemKey = null;
            if (sidePanelItem is SiSToolAidItemInfo)
            {
                itemKey = (sidePanelItem as SiSToolAidItemInfo)?.m_eToolAidFunction;
            }
            if (itemKey != null)
            {
                UnregisterOption(itemKey);
                // The static object.Equals compares the boxed enum keys by value, not by
                // reference.
                _registeredSidePanelItems.RemoveAll((Tuple<object, SiESelectionTarget> itemTuple) => { return Equals(itemTuple.Item1, itemKey); });
            }
        }

        public void UnregisterSidePanelItems(SiESelectionTarget sidePanelKey)
        {
            // FindAll returns a separate list. Removing from _registeredSidePanelItems inside the
            // loop therefore does not change the list being enumerated.
            List<Tuple<object, SiESelectionTarget>> registeredItems = _registeredSidePanelItems.FindAll((Tuple<object, SiESelectionTarget> itemTuple) => { return itemTuple.Item2 == sidePanelKey; });
            foreach (Tuple<object, SiESelectionTarget> itemTuple in registeredItems)
            {
                // The bar item for this key is removed even if the same key is also recorded under
                // another target; that other pair stays in the list.
                UnregisterOption(itemTuple.Item1);
                _registeredSidePanelItems.Remove(itemTuple);
            }
        }

        /// <summary>
        /// A null bar, key or command is ignored silently. Off the UI thread, the work is passed to
        /// the dispatcher. If there is no application or dispatcher, nothing is registered.
        /// </summary>
        public void RegisterOption(object key, ICommand command, object parentKey = null, bool isItemWithHint = false)
        {
            if (MainContextBar == null || key == null || command == null)
            {
                return;
            }

            if (Application.Current?.Dispatcher != null)
            {
                if (!Application.Current.Dispatcher.CheckAccess())
                {
                    // Dispatcher.Invoke blocks the caller until the item has been registered on
                    // the UI thread.
                    Application.Current.Dispatcher.Invoke(() => { RegisterOptionInternal(key, command, parentKey, isItemWithHint); });
                    return;
                }
                RegisterOptionInternal(key, command, parentKey, isItemWithHint);
            }
        }

        /// <summary>
        /// Runs on the UI thread. A visible, enabled item with this key only has its command
        /// replaced. A hidden or disabled one is removed and rebuilt through CreateItem, so it
        /// picks up fresh type, label and geometry.
        /// </summary>
        private void RegisterOptionInternal(object key, ICommand command, object parentKey = null, bool isItemWithHint = false)
        {
            SiCContextBarItem item = null;
            if (MainContextBar.ContainsItem(key))
            {
                item = MainContextBar.GetItem(key);
                if (item != null)
                {
                    if (item.IsVisible && item.IsEnabled)
                    {
                        item.Command = command;
                    }
                    else
                    {
                        UnregisterOptionInternal(key);
                        item = null;
                    }
                }
            }
            if (item == null)
            {
                item = CreateItem(key, parentKey, isItemWithHint);
                item.Command = command;
                MainContextBar.AddItem(key, item);
            }

            if (item != null)
            {
                // HasHint is set on every call. Registering again without a hint clears the flag,
                // but leaves any HintText set earlier.
                item.HasHint = isItemWithHint;
                if (isItemWithHint)
                {
                    SetItemHintText(item, parentKey, key);
                }
            }
        }

        /// <summary>
        /// Without a command, the item is removed unconditionally. With one, it is removed only if
        /// it still holds that same command, so a caller whose command was replaced by a later
        /// registration leaves the item in place.
        /// </summary>
        public void UnregisterOption(object key, ICommand command = null)
        {
            if (MainContextBar == null || key == null)
            {
                return;
            }

            if (Application.Current?.Dispatcher != null)
            {
                if (!Application.Current.Dispatcher.CheckAccess())
                {
                    Application.Current.Dispatcher.Invoke(() => { UnregisterOptionInternal(key, command); });
                    return;
                }
                UnregisterOptionInternal(key, command);
            }
        }

        private void UnregisterOptionInternal(object key, ICommand command = null)
        {
            // An unknown key yields null and nothing happens.
            SiCContextBarItem item = MainContextBar.GetItem(key);
            if (item == null)
            {
                return;
            }

            if (command != null)
            {
                // == on an interface type compares references, so only the exact command instance
                // passed to RegisterOption matches.
                if (item.Command == command)
                {
                    MainContextBar.RemoveItem(key);
                }
            }
            else
            {
                MainContextBar.RemoveItem(key);
            }
        }

        /// <summary>
        /// Builds a new item from the key's runtime type. The type checks are independent ifs. A
        /// key that matches none, or an unhandled enum member, keeps the item's default type, label
        /// and geometry.
        /// </summary>
        private SiCContextBarItem CreateItem(object key, object parentKey = null, bool hasHint = false)
        {
            SiCContextBarItem newContextBarItem = new SiCContextBarItem();

            //ALL: context bar item from area selection menu
            if (key is SiEAreaSelectionType)
            {
                SiEAreaSelectionType type = (SiEAreaSelectionType)key;

                // Only Copy and Move are mapped; other area selection types get no type or label.
                if (type == SiEAreaSelectionType.eAST_Copy)
                {
                    newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.AreaCopy;
                    newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_ContextBar_eACT_Copy", string.Empty);
                }

                if (type == SiEAreaSelectionType.eAST_Move)
                {
                    newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.AreaMove;
                    newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_ContextBar_eACT_Move", string.Empty);
                }
            }

            // Every ECAIAreaType value becomes the same trash-can item, whatever the value.
            if (key is ECAIAreaType)
            {
                newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.SilentRed;
                newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_ContextBar_TrashCan", string.Empty);
            }

            if (key is SiEListMenuItemFunction)
            {
                SiEListMenuItemFunction listMenuItem = (SiEListMenuItemFunction)key;
                
                // CopyPatient and AddPatient get a label and a geometry named after the enum
                // member. Every other list-menu function becomes a Back item without a label.
                if(listMenuItem == SiEListMenuItemFunction.eLMIF_CopyPatient)
                {
                    newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_ContextBar_" + listMenuItem.ToString(), string.Empty);
                    newContextBarItem.ContentGeometry = Application.Current.TryFindResource(string.Format("FLAT_ContextBar_{0}", listMenuItem)) as Geometry;
                }
                else if(listMenuItem == SiEListMenuItemFunction.eLMIF_AddPatient)
                {    
                    newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_ContextBar_" + listMenuItem.ToString(), string.Empty);                
                    // Only AddPatient sets a sort index (1). How the bar orders items by it is
                    // outside this class.
                    newContextBarItem.SortIndex = 1;
                    // This configuration flag swaps in the "_Scan" variant of the geometry
                    // resource. The CleanMode menu item below checks the same flag.
                    if (SiCConfigurationManager.Instance.Configuration.PatientDataConfiguration.UseAddScanIconInsteadOfAddPatientIcon)
                    {
                        newContextBarItem.ContentGeometry = Application.Current.TryFindResource(string.Format("FLAT_ContextBar_{0}_Scan", listMenuItem)) as Geometry;
                    }
                    else
                    {
                        newContextBarItem.ContentGeometry = Application.Current.TryFindResource(string.Format("FLAT_ContextBar_{0}", listMenuItem)) as Geometry;
                    }
                }
                else
                {
                    newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.Back;
                }
            }

            if (key is SiEInputTextFieldButtons)
            {
                SiEInputTextFieldButtons button = (SiEInputTextFieldButtons)key;

                // Only Ok and Cancel are mapped; other text-field buttons keep the defaults.
                if (button == SiEInputTextFieldButtons.eITFB_Ok)
                {
                    newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.Ok;
                    newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_eMIF_Ok", string.Empty);
                }
                else if (button == SiEInputTextFieldButtons.eITFB_Cancel)
                {
                    newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.Cancel;
                    newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_eMIF_Cancel", string.Empty);
                }
            }

            if (key is SiEToolAidFunction)
            {
                // The label key is "IDS_SidePanel_" plus the enum member name. The geometry is
                // looked up by "FLAT_ContextBar_" plus the same name.
                newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_SidePanel_" + key.ToString(), string.Empty);
                newContextBarItem.ContentGeometry = FindGeometry(key);
            }

            //only for SiEMenuItemFunction
            if (key is SiEMenuItemFunction)
            {
                SiEMenuItemFunction function = (SiEMenuItemFunction)key;

                string currentKey = function.ToString();
                // Named members map to Ok or Cancel with an "IDS_" label. Every other member falls
                // to the default branch, which matches on its name.
                switch (function)
                {
                    case SiEMenuItemFunction.eMIF_Start:
                    case SiEMenuItemFunction.eMIF_Finish:
                    case SiEMenuItemFunction.eMIF_QuickStart:
                    case SiEMenuItemFunction.eMIF_StartInspectionDuringSetup:
                    case SiEMenuItemFunction.eMIF_Pair:
                    case SiEMenuItemFunction.eMIF_OpenWifiPins:
                    case SiEMenuItemFunction.eFCT_GetRecordingDataSeries:
                        newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.Ok;
                        // These labels pass null as the translation fallback, while most labels
                        // elsewhere pass string.Empty.
                        newContextBarItem.IconText = SiCLanguageManager.TranslateString(string.Format("IDS_{0}", function), null);
                        break;

                    case SiEMenuItemFunction.eMIF_Yes:
                    case SiEMenuItemFunction.eMIF_No:
                    case SiEMenuItemFunction.eMIF_Back:
                    case SiEMenuItemFunction.eMIF_Cancel:
                    case SiEMenuItemFunction.eFCT_DeleteSelectedItem:
                        newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.Cancel;
                        newContextBarItem.IconText = SiCLanguageManager.TranslateString(string.Format("IDS_{0}", function), null);
                        break;

                    default:
                        // Matching is by substring of the enum name, and "Back" is tested before
                        // "Next". A member whose name contains both therefore becomes a Back item.
                        // Back items get no label.
                        if (currentKey.Contains("Back"))
                        {
                            newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.Back;
                        }
                        else if (currentKey.Contains("Next"))
                        {
                            // Functions listed in the configuration become NextWithLabel, and all
                            // of them show the label of eMIF_Next, not their own.
                            if (SiCConfigurationManager.Instance.Configuration.ContextBarConfiguration.NextWithLabelMenuItemFunctions.Contains(function))
                            {
                                newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.NextWithLabel;
                                newContextBarItem.IconText = SiCLanguageManager.TranslateString(string.Format("IDS_{0}", SiEMenuItemFunction.eMIF_Next), null);
                            }
                            else
                            {
                                newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.Next;
                            }
                        }
                        else if (function == SiEMenuItemFunction.eMIF_CleanMode)
                        {
                            newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_ContextBar_" + function.ToString(), string.Empty);
                            if (SiCConfigurationManager.Instance.Configuration.PatientDataConfiguration.UseAddScanIconInsteadOfAddPatientIcon)
                            {
                                newContextBarItem.ContentGeometry = Application.Current.TryFindResource(string.Format("FLAT_ContextBar_{0}_Scan", function)) as Geometry;
                            }
                            else
                            {
                                newContextBarItem.ContentGeometry = Application.Current.TryFindResource(string.Format("FLAT_ContextBar_{0}", function)) as Geometry;
                            }
                        }
                        else
                        {
                            // Any other menu function gets a label and a geometry found by its
                            // name. Both are empty or null if the resource is missing.
                            newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_ContextBar_" + function.ToString(), string.Empty);
                            newContextBarItem.ContentGeometry = FindGeometry(function);
                        }
                        break;
                }
            }

            // Only Ok-type items are highlighted when clicked.
            newContextBarItem.IsHighlightOnClick = (newContextBarItem.ItemType == SiCContextBarItem.SiEContextBarItemType.Ok);
            return newContextBarItem;
        }

        private Geometry FindGeometry(object itemFunction)
        {
            // Returns null when the named resource is missing or is not a Geometry, because of the
            // as cast.
            return Application.Current.TryFindResource(string.Format("FLAT_ContextBar_{0}", itemFunction)) as Geometry;
        }

        /// <summary>
        /// Tells whether a function would appear on the context bar: menu functions whose names
        /// contain Back or Next, the listed Ok, Cancel and CleanMode members, and a tool-aid item
        /// whose function is DeleteSelectedItem. Anything else, including null, gives false.
        /// </summary>
        public static bool IsContextBarFunction(object function)
        {
            if (function is SiEMenuItemFunction)
            {
                SiEMenuItemFunction currentFunction = (SiEMenuItemFunction)function;
                if (currentFunction.ToString().Contains("Back") ||
                    currentFunction.ToString().Contains("Next") ||
                    currentFunction == SiEMenuItemFunction.eMIF_Start ||
                    currentFunction == SiEMenuItemFunction.eMIF_Finish ||
                    currentFunction == SiEMenuItemFunction.eMIF_Yes ||
                    currentFunction == SiEMenuItemFunction.eMIF_No ||
                    currentFunction == SiEMenuItemFunction.eMIF_QuickStart ||
                    currentFunction == SiEMenuItemFunction.eMIF_Pair ||
                    currentFunction == SiEMenuItemFunction.eMIF_StartInspectionDuringSetup ||
                    currentFunction == SiEMenuItemFunction.eMIF_Back ||
                    currentFunction == SiEMenuItemFunction.eMIF_Cancel ||
                    currentFunction == SiEMenuItemFunction.eMIF_CleanMode ||
                    currentFunction == SiEMenuItemFunction.eFCT_DeleteSelectedItem ||
                    currentFunction == SiEMenuItemFunction.eMIF_OpenWifiPins ||
                    currentFunction == SiEMenuItemFunction.eFCT_GetRecordingDataSeries)
                {
                    return true;
                }
            }
            else if (function is SiSToolAidItemInfo)
            {
                SiSToolAidItemInfo toolAidItemInfo = function as SiSToolAidItemInfo;
                // The is check above ensures the as cast here is not null.
                if (toolAidItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTOOL_DeleteSelectedItem)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps the icon state to one or two geometry layers and a warning level. Missing layers
        /// are replaced by the dummy path. For example, BatteryCharging sets both layers and level
        /// Charging, while BatteryWarning sets layer one and level Warning.
        /// </summary>
        public void UpdateBatteryState(SiCSystemStatus.SiEBatteryIconState stateIcon, string stateText)
        {
            if (MainContextBar == null)
            {
                return;
            }
            Geometry updatedBatteryGeometryLayer1 = null;
            Geometry updatedBatteryGeometryLayer2 = null;
            // Stays NoBattery for the NoBattery state and for any state the switch does not list.
            SiCContextBar.SiEBatteryWarningLevel updatedBatteryWarningLevel = SiCContextBar.SiEBatteryWarningLevel.NoBattery;
            switch (stateIcon)
            {
                case SiCSystemStatus.SiEBatteryIconState.NoBattery:
                    updatedBatteryGeometryLayer1 = Application.Current.TryFindResource("FLAT_BatteryStatusACNoBattery") as Geometry;
                    break;
                case SiCSystemStatus.SiEBatteryIconState.FullyChargedACConnected:
                    updatedBatteryGeometryLayer1 = Application.Current.TryFindResource("FLAT_BatteryStatusFull") as Geometry;
                    updatedBatteryWarningLevel = SiCContextBar.SiEBatteryWarningLevel.Full;
                    break;
                case SiCSystemStatus.SiEBatteryIconState.BatteryCharging:
                    updatedBatteryGeometryLayer1 = Application.Current.TryFindResource("FLAT_BatteryStatusCharging_Path1") as Geometry;
                    updatedBatteryGeometryLayer2 = Application.Current.TryFindResource("FLAT_BatteryStatusCharging_Path2") as Geometry;
                    updatedBatteryWarningLevel = SiCContextBar.SiEBatteryWarningLevel.Charging;
                    break;
                case SiCSystemStatus.SiEBatteryIconState.BatteryDischarging:
                    updatedBatteryGeometryLayer1 = Application.Current.TryFindResource("FLAT_BatteryStatusHalffull") as Geometry;
                    updatedBatteryWarningLevel = SiCContextBar.SiEBatteryWarningLevel.Discharging;
                    break;
                case SiCSystemStatus.SiEBatteryIconState.BatteryWarning:
                    updatedBatteryGeometryLayer1 = Application.Current.TryFindResource("FLAT_BatteryStatusLow") as Geometry;
                    updatedBatteryWarningLevel = SiCContextBar.SiEBatteryWarningLevel.Warning;
                    break;
                case SiCSystemStatus.SiEBatteryIconState.BatteryCritical:
                    updatedBatteryGeometryLayer1 = Application.Current.TryFindResource("FLAT_BatteryStatusEmpty") as Geometry;
                    updatedBatteryWarningLevel = SiCContextBar.SiEBatteryWarningLevel.Critical;
                    break;
            }

            // An unused layer gets the "PATH_DummyPath" resource instead of being left null.
            MainContextBar.BatteryIconGeometry = updatedBatteryGeometryLayer1 == null ? Application.Current.TryFindResource("PATH_DummyPath") as Geometry : updatedBatteryGeometryLayer1;
            MainContextBar.BatteryIconGeometryLayer2 = updatedBatteryGeometryLayer2 == null ? Application.Current.TryFindResource("PATH_DummyPath") as Geometry : updatedBatteryGeometryLayer2;
            MainContextBar.BatteryWarningLevel = updatedBatteryWarningLevel;

            // In the NoBattery state the caller's text is replaced by a fixed translated message.
            // In every other state stateText is shown as given.
            MainContextBar.BatteryStateText = stateIcon == SiCSystemStatus.SiEBatteryIconState.NoBattery ? SiCLanguageManager.TranslateString("IDS_AC_NO_BATTERY", null) : stateText;
        }

        /// <summary>
        /// Returns null for anything that is not a SiSToolAidItemInfo, and RegisterOption then
        /// ignores the option. The command keeps the item and the data, and builds a new selection
        /// message each time it runs.
        /// </summary>
        private SiCRelayCommand GetSidePanelCommand(object sidePanelItem, SiSMessageGUISelectionListData data)
        {
            SiSToolAidItemInfo toolAidItem;
            if (sidePanelItem is SiSToolAidItemInfo)
            {
                toolAidItem = sidePanelItem as SiSToolAidItemInfo;

                SiCRelayCommand commad = new SiCRelayCommand(
                    (object obj) =>
                    {
                        SiSMessageWFASelectionListData message = new SiSMessageWFASelectionListData();
                        // The message key copies target, kind and ID from the registration data.
                        // The kind is then overridden with SidePanelItem.
                        message.selectionListKey = new SiCSelectionListKey(data.selectionListKey.GetTarget(),
                            data.selectionListKey.GetTargetKind(),
                            data.selectionListKey.GetTargetID());
                        message.selectionListKey.SetTargettKindInt((int)SiESelectionTargetKind.SELTargetKind_SidePanelItem);

                        message.selectionClickType = SiESelectionClickType.SELCT_SelectByUser;
                        message.isSelected = true;
                        // The deep copy keeps the changes to isSelected and the check state on the
                        // message's copy only. The captured toolAidItem stays unchanged for the
                        // next execution.
                        message.m_ToolAidItemInfo = SiCDeepCopyHelper.DeepCopy<SiSToolAidItemInfo>(toolAidItem);
                        message.m_ToolAidItemInfo.isSelected = true;
                        message.m_ToolAidItemInfo.m_eCheckState = SiEThreeStateCheckState.SELThreeStack_None;

                        SiCSelectionListManager.Instance.Send(message);
                    });
                return commad;
            }
            return null;
        }

        private void SetItemHintText(SiCContextBarItem item, object parentKey, object itemKey)
        {
            string parent = string.Empty;
            if (parentKey != null)
            {
                parent = parentKey.ToString();
            }

            // Builds the key from parent and item names. Parent eX and item eY give
            // "IDS_ContextBar_eX_eY_Hint". Without a parent it becomes "IDS_ContextBar__eY_Hint".
            item.HintText = SiCLanguageManager.TranslateString("IDS_ContextBar_" + parent + "_" + itemKey.ToString() + "_Hint", string.Empty);
        }

        /// <summary>
        /// Does nothing when no bar was found.
        /// </summary>
        public void UpdateIsPortalChatVisible(bool isPortalChatVisible)
        {
            if (MainContextBar != null)
            {
                MainContextBar.IsPortalChatVisible = isPortalChatVisible;
            }
        }

        /// <summary>
        /// Bit flags that can be combined. LockLeftItems | LockRightItems has the value 5.
        /// </summary>
        [Flags]
        public enum ContextBarLockFlag
        {
            None = 0,
            LockLeftItems = 1,
            LockCenterItems = 2,
            LockRightItems = 4,
            LockOtherItems = 8,
        }

        /// <summary>
        /// All four locks are set from the flag on each call, so a bit that is not set unlocks its
        /// section. None unlocks everything, and 5 locks left and right while unlocking center and
        /// other.
        /// </summary>
        public void SetContextBarLock(ContextBarLockFlag flag)
        {
            if (MainContextBar != null)
            {
                MainContextBar.IsLeftItemsLocked = flag.HasFlag(ContextBarLockFlag.LockLeftItems);
                MainContextBar.IsCenterItemsLocked = flag.HasFlag(ContextBarLockFlag.LockCenterItems);
                MainContextBar.IsRightItemsLocked = flag.HasFlag(ContextBarLockFlag.LockRightItems);
                MainContextBar.IsOtherItemsLocked = flag.HasFlag(ContextBarLockFlag.LockOtherItems);
            }
        }
    }
}
