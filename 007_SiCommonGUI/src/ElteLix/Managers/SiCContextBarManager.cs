/*
 * Manages the buttons on the main window's context bar, keyed by enum values, creating each
 * button's look from the key's type and attaching a command to it. The bar is located once when
 * the shared instance is created; if it is missing then, register, unregister and battery calls do
 * nothing. Public register and unregister calls are marshalled to the UI dispatcher before the bar
 * is touched. Side panel options are recorded together with their panel so that a whole panel's
 * buttons can be removed at once. Battery updates map an icon state to geometries, a warning level
 * and a text.
 */
using VelleVan.Consts;
using FenraNo;
using FenraNo.Commands;
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Point = System.Windows.Point;
using FenraNo.CustomControls;
using SiCommonGUI.Helpers;
using System.Windows.Controls;
using Path = System.Windows.Shapes.Path;
using SiCommonGUI.Controls.CrystalLayer;
using SiCommonGUI.Managers;
using SiCommonGUI.Controls;

namespace ElteLix.Managers
{
    public class SiCContextBarManager
    {
        /// <summary>
        /// Readonly and set only in the constructor, so if the bar was not found at first access it
        /// stays null for the life of the instance.
        /// </summary>
        private readonly SiCContextBar _mainContextBar;
        private static SiCContextBarManager _instance;
        public static SiCContextBarManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SiCContextBarManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Pairs of button key and owning side panel. Tuples compare by value, so the same key on
        /// two panels gives two entries.
        /// </summary>
        private List<Tuple<object, SiESelectionTarget>> _registeredSidePanelItems = new List<Tuple<object, SiESelectionTarget>>();

        private SiCContextBarManager()
        {
            // Searches the visual tree of the main window, so the first access to Instance has to
            // happen after the window and its context bar exist.
            _mainContextBar = SiCWpfHelper.FindVisualChild<SiCContextBar>(Application.Current.MainWindow);
        }

        /// <summary>
        /// Only tool-aid items are handled, keyed by their tool-aid function; items of any other
        /// type are ignored. The data argument is dereferenced, so it must not be null.
        /// </summary>
        public void RegisterSidePanelOption(object sidePanelItem, SiSMessageGUISelectionListData data)
        {
            object itemKey = null;
            if (sidePanelItem is SiSToolAidItemInfo)
            {
                itemKey = (sidePanelItem as SiSToolAidItemInfo).m_eToolAidFunction;
            }

            if (itemKey != null)
            {
                // For a tool-aid item the side panel command is never null, so the button is
                // created or updated.
                RegisterOption(itemKey, GetSidePanelCommand(sidePanelItem, data));

                SiESelectionTarget sidePanel = data.selectionListKey.GetTarget();
                Tuple<object, SiESelectionTarget> newTuple = new Tuple<object, SiESelectionTarget>(itemKey, sidePanel);
                // Value equality of tuples prevents the same key and panel from being recorded
                // twice.
                if (!_registeredSidePanelItems.Contains(newTuple))
                {
                    _registeredSidePanelItems.Add(new Tuple<object, SiESelectionTarget>(itemKey, sidePanel));
                }
            }
        }

        public void UnregisterSidePanelOption(object sidePanelItem)
        {
            object itemKey = null;
            if (sidePanelItem is SiSToolAidItemInfo)
            {
                itemKey = (sidePanelItem as SiSToolAidItemInfo).m_eToolAidFunction;
            }
            if (itemKey != null)
            {
                UnregisterOption(itemKey);
                // Drops the key's entries for every panel, matching the single bar button that
                // exists per key.
                _registeredSidePanelItems.RemoveAll(itemTuple => Equals(itemTuple.Item1, itemKey));
            }
        }

        /// <summary>
        /// Unregisters the context bar buttons from side panels from which Clear() has been called
        /// </summary>
        /// <param name="sidePanelKey"></param>
        public void UnregisterSidePanelItems(SiESelectionTarget sidePanelKey)
        {
            // FindAll returns a separate list, so removing entries from the recorded list inside
            // the loop does not change the list being iterated.
            List<Tuple<object, SiESelectionTarget>> itemsToBeUnregistered = _registeredSidePanelItems.FindAll(itemTuple => itemTuple.Item2 == sidePanelKey);
            foreach(Tuple<object, SiESelectionTarget> item in itemsToBeUnregistered)
            {
                UnregisterOption(item.Item1);
                _registeredSidePanelItems.Remove(item);
            }
        }

        public void RegisterOption(object key, ICommand command)
        {
            // A missing bar, key or command is silently ignored.
            if (_mainContextBar == null || key == null || command == null)
            {
                return;
            }

            // Without a running application or dispatcher nothing is registered.
            if(Application.Current?.Dispatcher != null)
            {
                // Dispatcher.Invoke blocks the calling thread until the registration has run on
                // the UI thread.
                if (!Application.Current.Dispatcher.CheckAccess())
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        RegisterOptionInternal(key, command);
                    });
                    return;
                }
                RegisterOptionInternal(key, command);
            }
        }

        /// <summary>
        /// An existing button is reused only while it is visible and enabled, in which case just
        /// its command is swapped. A hidden or disabled button is removed and rebuilt from scratch
        /// by CreateItem.
        /// </summary>
        private void RegisterOptionInternal(object key, ICommand command)
        {
            SiCContextBarItem currentItem = null;
            if (_mainContextBar.ContainsItem(key))
            {
                currentItem = _mainContextBar.GetItem(key);
                if(currentItem != null)
                {
                    if (currentItem.IsVisible && currentItem.IsEnabled)
                    {
                        currentItem.Command = command;
                    }
                    else
                    {
                        // No command is passed, so the removal is unconditional.
                        UnregisterOptionInternal(key);
                        currentItem = null;
                    }
                }
            }

            if (currentItem == null)
            {
                currentItem = CreateItem(key);
                currentItem.Command = command;
                _mainContextBar.AddItem(key, currentItem);
            }
        }

        /// <summary>
        /// When a command is given, the button is removed only if it still holds that same command
        /// instance, so an unregister for a command that has since been replaced leaves the newer
        /// button in place.
        /// </summary>
        public void UnregisterOption(object key, ICommand command = null)
        {
            if (_mainContextBar == null || key == null)
            {
                return;
            }

            if(Application.Current?.Dispatcher != null)
            {
                if (!Application.Current.Dispatcher.CheckAccess())
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        UnregisterOptionInternal(key, command);
                    });
                    return;
                }
                UnregisterOptionInternal(key, command);
            }
        }

        private void UnregisterOptionInternal(object key, ICommand command = null)
        {
            var currentItem = _mainContextBar.GetItem(key);
            if (currentItem == null)
                return;
            if (command != null)
            {
                // ICommand is an interface, so == compares references here.
                if (currentItem.Command == command)
                {
                    _mainContextBar.RemoveItem(key);
                }
            }
            else
            {
                _mainContextBar.RemoveItem(key);
            }
        }

        /// <summary>
        /// The key's runtime type selects which block applies; keys of other types, or unhandled
        /// values, get a default item with no text or icon. Enum ToString gives the member name, so
        /// eSLMIF_AddNewPatient looks up the text IDS_ContextBar_eSLMIF_AddNewPatient and the
        /// geometry FLAT_ContextBar_eSLMIF_AddNewPatient.
        /// </summary>
        private SiCContextBarItem CreateItem(object key)
        {
            SiCContextBarItem newContextBarItem = new SiCContextBarItem();
            // Only Copy and Move get a type and text; other area selection values fall through to
            // the default.
            if (key is SiEAreaSelectionType)
            {
                var actType = (SiEAreaSelectionType)key;
                if (actType == SiEAreaSelectionType.eACT_Copy)
                {
                    newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.eCBI_CopyButton;
                    newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_ContextBar_eACT_Copy", "");
                }
                if (actType == SiEAreaSelectionType.eACT_Move)
                {
                    newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.eCBI_MoveButton;
                    newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_ContextBar_eACT_Move", "");
                }
            }
            // Every area type value gets the same transparent trash-can button.
            if (key is ECAIAreaType)
            {
                newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.eCBI_Transparent;
                newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_ContextBar_TrashCan", "");
            }
            if (key is SiEListMenuItemFunction)
            {
                var menuItemFunction = (SiEListMenuItemFunction)key;
                if (menuItemFunction == SiEListMenuItemFunction.eSLMIF_ExportSelectedPatients)
                {
                    newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_ContextBar_" + menuItemFunction, "");
                    newContextBarItem.ContentGeometry = Application.Current.TryFindResource(string.Format("FLAT_ContextBar_{0}", menuItemFunction)) as Geometry;
                }
                else if (menuItemFunction == SiEListMenuItemFunction.eSLMIF_AddNewPatient)
                {
                    newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_ContextBar_" + menuItemFunction, "");
                    // Sort index 1 is set only for the add-patient button.
                    newContextBarItem.SortIndex = 1;
                    // A configuration switch selects the geometry with the _Scan suffix instead of
                    // the plain one.
                    if (SiCConfigurationManager.Instance.Configuration.PatientDataConfiguration.UseAddScanIconInsteadOfAddPatientIcon)
                    {
                        newContextBarItem.ContentGeometry = Application.Current.TryFindResource(string.Format("FLAT_ContextBar_{0}_Scan", menuItemFunction)) as Geometry;
                    }
                    else
                    {
                        newContextBarItem.ContentGeometry = Application.Current.TryFindResource(string.Format("FLAT_ContextBar_{0}", menuItemFunction)) as Geometry;
                    }
                }
                else
                {
                    // Any other list menu function becomes a Next button without text.
                    newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.eCBI_NextButton;
                }
            }
            if (key is SiEInputTextFieldButtons)
            {
                var buttonType = (SiEInputTextFieldButtons)key;
                if (buttonType == SiEInputTextFieldButtons.eITFB_OK)
                {
                    newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.eCBI_ApplyButton;
                    newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_eMIF_Ok", "");
                }
                else if (buttonType == SiEInputTextFieldButtons.eITFB_Cancel)
                {
                    newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.eCBI_CancelButton;
                    newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_eMIF_Cancel", "");
                }
            }
            if(key is SiEToolAidFunction)
            {
                // Tool-aid buttons use the IDS_SidePanel_ text prefix rather than IDS_ContextBar_.
                newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_SidePanel_" + key.ToString(), "");
                newContextBarItem.ContentGeometry = FindGeometry(key);
            }
            if (key is SiEMenuItemFunction)
            {
                var buttonType = (SiEMenuItemFunction)key;
                var buttonTypeString = buttonType.ToString();
                // The explicit lists are checked before the substring tests, so eMIF_Back and
                // eMIF_BackToEditMode become Cancel buttons rather than Back buttons.
                if (buttonType == SiEMenuItemFunction.eMIF_Ok || buttonType == SiEMenuItemFunction.eMIF_No || buttonType == SiEMenuItemFunction.eMIF_Abort || buttonType == SiEMenuItemFunction.eMIF_Fail || buttonType == SiEMenuItemFunction.eMIF_OpenMenu || buttonType == SiEMenuItemFunction.eMIF_CloseMenu)
                {
                    newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.eCBI_ApplyButton;
                    newContextBarItem.IconText = SiCLanguageManager.TranslateString(string.Format("IDS_{0}", buttonType), null);
                }
                else if (buttonType == SiEMenuItemFunction.eMIF_Back || buttonType == SiEMenuItemFunction.eMIF_Cancel || buttonType == SiEMenuItemFunction.eMIF_NoToAll || buttonType == SiEMenuItemFunction.eMIF_CancelWFAModel || buttonType == SiEMenuItemFunction.eMIF_BackToEditMode)
                {
                    newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.eCBI_CancelButton;
                    newContextBarItem.IconText = SiCLanguageManager.TranslateString(string.Format("IDS_{0}", buttonType), null);
                }
                else if (buttonTypeString.Contains("Back"))
                {
                    newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.eCBI_BackButton;
                }
                else if (buttonTypeString.Contains("Next"))
                {
                    if(buttonType == SiEMenuItemFunction.eMIF_ArchReset)
                    {
                        newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.eCBI_ResetButton;
                        newContextBarItem.IconText = SiCLanguageManager.TranslateString(string.Format("IDS_{0}", SiEMenuItemFunction.eMIF_Reset), null);
                    }
                    else
                    {
                        newContextBarItem.ItemType = SiCContextBarItem.SiEContextBarItemType.eCBI_NextButton;
                    }
                }
                else if (buttonType == SiEMenuItemFunction.eMIF_AddNewJob)
                {
                    newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_ContextBar_" + buttonType, "");
                    if (SiCConfigurationManager.Instance.Configuration.PatientDataConfiguration.UseAddScanIconInsteadOfAddPatientIcon)
                    {
                        newContextBarItem.ContentGeometry = Application.Current.TryFindResource(string.Format("FLAT_ContextBar_{0}_Scan", buttonType)) as Geometry;
                    }
                    else
                    {
                        newContextBarItem.ContentGeometry = Application.Current.TryFindResource(string.Format("FLAT_ContextBar_{0}", buttonType)) as Geometry;
                    }
                }
                else
                {
                    newContextBarItem.IconText = SiCLanguageManager.TranslateString("IDS_ContextBar_" + buttonType, "");
                    newContextBarItem.ContentGeometry = FindGeometry(buttonType);
                }
            }
            // Set after all branches, so only Apply buttons highlight on click.
            newContextBarItem.IsHighlightOnClick = newContextBarItem.ItemType == SiCContextBarItem.SiEContextBarItemType.eCBI_ApplyButton;
            return newContextBarItem;
        }
        private Geometry FindGeometry(object itemFunction)
        {
            // TryFindResource returns null when no resource has that name, and the as cast yields
            // null when the resource is not a Geometry.
            Geometry itemGeometry = Application.Current.TryFindResource(string.Format("FLAT_ContextBar_{0}", itemFunction)) as Geometry;
            return itemGeometry;
        }

        /// <summary>
        /// Returns true for menu functions whose name contains Back or Next, for the listed menu
        /// functions, and for a tool-aid item whose function is back-to-default-smoothing; null and
        /// every other value give false. Unlike RegisterSidePanelOption, this checks the tool-aid
        /// item object itself rather than its function value.
        /// </summary>
        public static bool IsContextBarFunction(object function)
        {
            if(function is SiEMenuItemFunction)
            {
                SiEMenuItemFunction menuFunction = (SiEMenuItemFunction)function;
                if (menuFunction.ToString().Contains("Back")
                || menuFunction.ToString().Contains("Next")
                || menuFunction == SiEMenuItemFunction.eMIF_Ok
                || menuFunction == SiEMenuItemFunction.eMIF_No
                || menuFunction == SiEMenuItemFunction.eMIF_Abort
                || menuFunction == SiEMenuItemFunction.eMIF_Fail
                || menuFunction == SiEMenuItemFunction.eMIF_CancelWFAModel
                || menuFunction == SiEMenuItemFunction.eMIF_NoToAll
                || menuFunction == SiEMenuItemFunction.eMIF_Back
                || menuFunction == SiEMenuItemFunction.eMIF_Cancel
                || menuFunction == SiEMenuItemFunction.eMIF_OpenMenu
                || menuFunction == SiEMenuItemFunction.eMIF_CloseMenu
                || menuFunction == SiEMenuItemFunction.eMIF_BackToEditMode
                || menuFunction == SiEMenuItemFunction.eMIF_AddNewJob)
                {
                    return true;
                }
            }
            else if(function is SiSToolAidItemInfo)
            {
                var toolAidItem = function as SiSToolAidItemInfo;
                if(toolAidItem.m_eToolAidFunction == SiEToolAidFunction.eEToolAidFunction_BackToDefaultSmoothing)
                {
                    return true;
                }
            }
            return false;
        }

        public void UpdateBatteryState(SiCSystemStatus.SiEBatteryIconState stateIcon, string stateText)
        {
            if (_mainContextBar == null)
            {
                return;
            }
            Geometry batteryIconGeometry = null;
            Geometry batteryIconGeometryLayer2 = null;
            SiCContextBar.SiEBatteryWarningLevel batteryWarningLevel = SiCContextBar.SiEBatteryWarningLevel.eNone;
            // States not listed here keep a null geometry and warning level eNone.
            switch (stateIcon)
            {
                case SiCSystemStatus.SiEBatteryIconState.NoBattery:
                    batteryIconGeometry = Application.Current.TryFindResource("FLAT_BatteryStatusACNoBattery") as Geometry;
                    break;

                case SiCSystemStatus.SiEBatteryIconState.FullyChargedACConnected:
                    batteryIconGeometry = Application.Current.TryFindResource("FLAT_BatteryStatusFull") as Geometry;
                    batteryWarningLevel = SiCContextBar.SiEBatteryWarningLevel.eFullyCharged;
                    break;

                case SiCSystemStatus.SiEBatteryIconState.BatteryCharging:
                    batteryIconGeometry = Application.Current.TryFindResource("FLAT_BatteryStatusCharging_Path1") as Geometry;
                    batteryIconGeometryLayer2 = Application.Current.TryFindResource("FLAT_BatteryStatusCharging_Path2") as Geometry;
                    batteryWarningLevel = SiCContextBar.SiEBatteryWarningLevel.eNormal;
                    break;

                case SiCSystemStatus.SiEBatteryIconState.BatteryDischarging:
                    batteryIconGeometry = Application.Current.TryFindResource("FLAT_BatteryStatusHalffull") as Geometry;
                    batteryWarningLevel = SiCContextBar.SiEBatteryWarningLevel.eWarning;
                    break;

                case SiCSystemStatus.SiEBatteryIconState.BatteryWarning:
                    batteryIconGeometry = Application.Current.TryFindResource("FLAT_BatteryStatusLow") as Geometry;
                    batteryWarningLevel = SiCContextBar.SiEBatteryWarningLevel.eCritical;
                    break;

                case SiCSystemStatus.SiEBatteryIconState.BatteryCritical:
                    batteryIconGeometry = Application.Current.TryFindResource("FLAT_BatteryStatusEmpty") as Geometry;
                    batteryWarningLevel = SiCContextBar.SiEBatteryWarningLevel.eCritical;
                    break;
            }

            // Avoid crash from Geometry always 0:0
            _mainContextBar.BatteryIconGeometry = batteryIconGeometry == null
                ? Application.Current.TryFindResource("PATH_DummyPath") as Geometry
                : batteryIconGeometry;
            // Only the charging state sets a second layer; every other state shows the dummy path
            // in that layer.
            _mainContextBar.BatteryIconGeometryLayer2 = batteryIconGeometryLayer2 == null
                ? Application.Current.TryFindResource("PATH_DummyPath") as Geometry
                : batteryIconGeometryLayer2;
            _mainContextBar.BatteryWarningLevel = batteryWarningLevel;
            // For NoBattery the caller's text is replaced with the translated no-battery string.
            _mainContextBar.BatteryStateText = stateIcon == SiCSystemStatus.SiEBatteryIconState.NoBattery ? 
                SiCLanguageManager.TranslateString("IDS_AC_NO_BATTERY", null) : stateText;
        }

        /// <summary>
        /// Builds a command that, when run, sends a selection-list message marking this tool-aid
        /// item as selected and checked, as though its checkbox had been clicked.
        /// </summary>
        private SiCRelayCommand GetSidePanelCommand(object sidePanelItem, SiSMessageGUISelectionListData data)
        {
            if (sidePanelItem is SiSToolAidItemInfo)
            {
                SiSToolAidItemInfo toolAidItem = sidePanelItem as SiSToolAidItemInfo;

                var command = new SiCRelayCommand((obj) =>
                {
                    SiSMessageWFASelectionListData data2 = new SiSMessageWFASelectionListData();
                    // The key is rebuilt from the captured data when the command runs, so changing
                    // the kind below does not alter the original key.
                    data2.selectionListKey = new SiCSelectionListKey(data.selectionListKey.GetTarget(), data.selectionListKey.GetTargetKind(), data.selectionListKey.GetTargetID());
                    // The kind is overridden to the selection-list-entry GUID kind.
                    data2.selectionListKey.SetTargettKindInt((int)SiESelectionTargetKind.eTK_SelectionListEntryGuid);
                    data2.selectionClickType = SiESelectionClickType.eSCT_CheckBox;
                    data2.isSelected = true;

                    // A deep copy is sent so that setting the selected and checked state does not
                    // change the item that was registered.
                    data2.m_ToolAidItemInfo = SiCDeepCopyHelper.DeepCopy<SiSToolAidItemInfo>(toolAidItem);
                    data2.m_ToolAidItemInfo.isSelected = true;
                    data2.m_ToolAidItemInfo.m_eCheckState = SiEThreeStateCheckState.eTSCS_Checked;

                    SiCommonGUI.Controls.SelectionList.SiCSelectionListManager.Instance.Send(data2);
                });
                return command;
            }

            // For other item types the null command makes RegisterOption ignore the call.
            return null;
        }
    }
}
