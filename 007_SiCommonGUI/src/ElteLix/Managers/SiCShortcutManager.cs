/*
 * Maps UI actions and workflow shortcut actions to key gestures and turns them on when asked. A
 * command registered through RegisterShortcut gets a weak input binding attached to the open WPF
 * windows. A shortcut action announced by a GUI shortcut message is stored with an empty binding
 * and handled directly from the keyboard manager's preview events. On key down, a matching active
 * shortcut action posts a workflow shortcut message and is remembered as pressed; on key up, the
 * remembered gestures are checked again and a closing message is posted, so an action can react to
 * both press and release. Both kinds of entry share _dictUsedShortcuts, keyed by the same objects
 * as the defined-gesture table, and Instance or InitInstance creates the single manager on first
 * use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Commands.UI;
using System.Windows.Input;
using FenraNo;
using System.Windows;
using FenraNo.Manager;
using FenraNo.Bindings;
using FenraNo.Diagnostics;
using FenraNo.Helper;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Commands.WorkflowMessage.Level2;
using SiCommonGUI.Commands.WorkflowMessage.Level1.Warnings;
using System.Windows.Threading;
using SiCommonGUI.Diagnostics;
using SiCommonGUI.Managers;

namespace ElteLix.Managers
{
    [SiCLuaAutoRegister("cadcam")]
    public class SiCShortcutManager
    {
        /// <summary>
        /// Shortcut-action gestures matched on key down and not yet released. Each pair is added
        /// once per press and removed by the key-up handler when the release is matched. That is
        /// what lets the up handler send a closing message only for actions that were started.
        /// </summary>
        private List<KeyValuePair<object, SiCKeyGesture>> _pressedKeyGestures;

        /// <summary>
        /// Created lazily by InitInstance and never cleared. After Unregister the same instance
        /// stays in place, and Instance does not run Register again.
        /// </summary>
        private static SiCShortcutManager _instance;

        /// <summary>
        /// Fixed table from key object to gesture. The keys are enum values of several types, so
        /// SiESidePanelItemType.ConstructionPlacement and SiEBagelItemType.ConstructionPlacement
        /// are different keys. Many entries share one gesture (Ctrl+F1 for AdministrationActivate
        /// and StackCollectActivate, Alt+V for Error and Line); a gesture only takes effect once
        /// its key is in _dictUsedShortcuts. The constructor may overwrite the cursor entries
        /// before any lookup.
        /// </summary>
        private Dictionary<object, SiCKeyGesture> _dictDefinedShortcuts =
            new Dictionary<object, SiCKeyGesture>()
            {
                {SiCWFM1Tabs.CloseCaseActivate,                         new SiCKeyGesture(Key.N,     ModifierKeys.Control)},
                {SiCWFM1Tabs.Save,                                      new SiCKeyGesture(Key.S,     ModifierKeys.Control)},
                {SiCWFM1Tabs.SaveAs,                                    new SiCKeyGesture(Key.S,     ModifierKeys.Control | ModifierKeys.Alt)},
                {SiCWFM2Administration.ImportCase,                      new SiCKeyGesture(Key.I,     ModifierKeys.Control)},
                {SiCWFM2Administration.ExportCase,                      new SiCKeyGesture(Key.E,     ModifierKeys.Control)},
                {SiCWFM1Tabs.QuitRequest,                               new SiCKeyGesture(Key.Q,     ModifierKeys.Control)},
                {SiCWFM1Tabs.HelpActivate,                              new SiCKeyGesture(Key.F1)},
                {SiCWFM1Tabs.AdministrationActivate,                    new SiCKeyGesture(Key.F1,    ModifierKeys.Control)},
                {SiCWFM1Tabs.AcquisitionActivate,                       new SiCKeyGesture(Key.F2,    ModifierKeys.Control)},
                {SiCWFM1Tabs.MarginActivate,                            new SiCKeyGesture(Key.F3,    ModifierKeys.Control)},
                {SiCWFM1Tabs.RestorationActivate,                       new SiCKeyGesture(Key.F4,    ModifierKeys.Control)},
                {SiCWFM1Tabs.MillActivate,                              new SiCKeyGesture(Key.F5,    ModifierKeys.Control)},
                {SiCWFM1Tabs.PortalActivate,                            new SiCKeyGesture(Key.F4,    ModifierKeys.Control)},
                {SiCWFM1Tabs.ConfigurationActivate,                     new SiCKeyGesture(Key.F2,    ModifierKeys.Alt)},
                {SiCWFM1Tabs.StackCollectActivate,                      new SiCKeyGesture(Key.F1,    ModifierKeys.Control)},
                {SiCWFM1Tabs.StackDesignActivate,                       new SiCKeyGesture(Key.F2,    ModifierKeys.Control)},
                {SiCWFM1Tabs.StackMillActivate,                         new SiCKeyGesture(Key.F3,    ModifierKeys.Control)},
                {SiCNavigation.ToggleContentLayer,                      new SiCKeyGesture(Key.C,     ModifierKeys.Alt)},
                {SiCNavigation.ToggleForegroundLayer,                   new SiCKeyGesture(Key.F,     ModifierKeys.Alt)},
                {SiCNavigation.ToggleBackgroundLayer,                   new SiCKeyGesture(Key.B,     ModifierKeys.Alt)},
                {SiCNavigation.ToggleDisplayOptions,                    new SiCKeyGesture(Key.O,     ModifierKeys.Alt | ModifierKeys.Control)},
                {SiCNavigation.ToggleDisplayFps,                        new SiCKeyGesture(Key.F,     ModifierKeys.Alt | ModifierKeys.Control)},
                {SiCNavigation.ToggleFullscreen,                        new SiCKeyGesture(Key.F11)},
                {SiCNavigation.ToggleRessource,                         new SiCKeyGesture(Key.R,     ModifierKeys.Alt | ModifierKeys.Control)},
                {SiEMenuItemFunction.Cursor1Preview,                    new SiCKeyGesture(Key.Return)},
                {SiEMenuItemFunction.Cursor1Activate,                   new SiCKeyGesture(Key.Escape)},
                {SiEMenuItemFunction.Cursor2Preview,                    new SiCKeyGesture(Key.Return)},
                {SiEMenuItemFunction.Cursor2Activate,                   new SiCKeyGesture(Key.Escape)},
                {SiEMenuItemFunction.Cursor3Preview,                    new SiCKeyGesture(Key.Return)},
                {SiEMenuItemFunction.Cursor3Activate,                   new SiCKeyGesture(Key.Escape)},
                {SiEMenuItemFunction.Cursor4Preview,                    new SiCKeyGesture(Key.Return)},
                {SiEMenuItemFunction.Cursor4Activate,                   new SiCKeyGesture(Key.Escape)},
                {SiEMenuItemFunction.Cursor5Preview,                    new SiCKeyGesture(Key.Return)},
                {SiEMenuItemFunction.PowerMillSimulationStart,          new SiCKeyGesture(Key.F9)},
                {SiEMenuItemFunction.PowerMillSimulationPreview,        new SiCKeyGesture(Key.F6)},
                {SiEMenuItemFunction.PowerMillRoughSimulationStart,     new SiCKeyGesture(Key.F9)},
                {SiEMenuItemFunction.PowerMillRoughSimulationPreview,   new SiCKeyGesture(Key.F6)},
                {SiEMenuItemFunction.PowerMillFinishSimulationStart,    new SiCKeyGesture(Key.F9)},
                {SiEMenuItemFunction.PowerMillFinishSimulationPreview,  new SiCKeyGesture(Key.F6)},
                {SiEMenuItemFunction.PowerMillBlockSimulationStart,     new SiCKeyGesture(Key.F9)},
                {SiEMenuItemFunction.PowerMillBlockSimulationPreview,   new SiCKeyGesture(Key.F6)},
                {SiEMenuItemFunction.PowerMillRestMaterialSimulationStart, new SiCKeyGesture(Key.F9)},
                {SiEMenuItemFunction.PowerMillRestMaterialSimulationPreview, new SiCKeyGesture(Key.F6)},
                {SiEMenuItemFunction.PowerMillDetailSimulationStart,    new SiCKeyGesture(Key.F9)},
                {SiEMenuItemFunction.PowerMillDetailSimulationPreview,  new SiCKeyGesture(Key.F6)},
                {SiEMenuItemFunction.ToothInvalidation,                 new SiCKeyGesture(Key.F9)},
                {SiEMenuItemFunction.ToothValidation,                   new SiCKeyGesture(Key.F6)},
                {SiESelectionTarget.Error,                              new SiCKeyGesture(Key.V,    ModifierKeys.Alt)},
                {SiESelectionTarget.Warning,                            new SiCKeyGesture(Key.T,    ModifierKeys.Alt)},
                {SiESelectionTarget.HelpPoint,                          new SiCKeyGesture(Key.D,    ModifierKeys.Alt)},
                {SiESelectionTarget.HelpPointIsInterdental,             new SiCKeyGesture(Key.A,    ModifierKeys.Alt)},
                {SiESelectionTarget.ToDo,                               new SiCKeyGesture(Key.L,    ModifierKeys.Alt)},
                {SiESelectionTarget.Line,                               new SiCKeyGesture(Key.V,    ModifierKeys.Alt)},
                {SiESelectionTarget.ConstructionPoint,                 new SiCKeyGesture(Key.Q,    ModifierKeys.Alt)},
                {SiESelectionTarget.MarginPoint,                        new SiCKeyGesture(Key.R,    ModifierKeys.Alt)},
                {SiESelectionTarget.ContourPoint,                       new SiCKeyGesture(Key.C,    ModifierKeys.Alt)},
                {SiEViewOptionsItemType.Lingual,                        new SiCKeyGesture(Key.NumPad3,     ModifierKeys.Control)},
                {SiEViewOptionsItemType.Occlusal,                       new SiCKeyGesture(Key.NumPad5,     ModifierKeys.Control)},
                {SiEViewOptionsItemType.DistalNeighbor,                 new SiCKeyGesture(Key.NumPad2,     ModifierKeys.Control)},
                {SiEViewOptionsItemType.ProximalNeighbor,               new SiCKeyGesture(Key.NumPad9,     ModifierKeys.Control)},
                {SiEViewOptionsItemType.ModelOpposite,                  new SiCKeyGesture(Key.NumPad7,     ModifierKeys.Control)},
                {SiEViewOptionsItemType.OccludingModel,                 new SiCKeyGesture(Key.NumPad1,     ModifierKeys.Control)},
                {SiEViewOptionsItemType.Ditching,                       new SiCKeyGesture(Key.NumPad8,     ModifierKeys.Control)},
                {SiESidePanelItemType.NeighbourOpen,                    new SiCKeyGesture(Key.O,     ModifierKeys.Control)},
                {SiESidePanelItemType.CompressedFileOpen,               new SiCKeyGesture(Key.O,     ModifierKeys.Control)},
                {SiESidePanelItemType.MountingFileOpen,                 new SiCKeyGesture(Key.M,     ModifierKeys.Control)},
                {SiESidePanelItemType.MountingFileExport,               new SiCKeyGesture(Key.M,     ModifierKeys.Control)},
                {SiESidePanelItemType.ScanFileCreate,                   new SiCKeyGesture(Key.C,     ModifierKeys.Control)},
                {SiESidePanelItemType.ScanFileDelete,                   new SiCKeyGesture(Key.D,     ModifierKeys.Control)},
                {SiESidePanelItemType.ModelSignalFileCreate,            new SiCKeyGesture(Key.T,     ModifierKeys.Control)},
                {SiESidePanelItemType.GingivaMaskFileUpload,            new SiCKeyGesture(Key.G,     ModifierKeys.Control)},
                {SiESidePanelItemType.HelpTemplateOpen,                 new SiCKeyGesture(Key.M,     ModifierKeys.Alt | ModifierKeys.Control)},
                {SiESidePanelItemType.CaseAdministration,               new SiCKeyGesture(Key.M,     ModifierKeys.Control)},
                {SiESidePanelItemType.ConstructionPlacement,            new SiCKeyGesture(Key.U,     ModifierKeys.Control)},
                {SiESidePanelItemType.ArchPlacement,                    new SiCKeyGesture(Key.L,     ModifierKeys.Control)},
                {SiESidePanelItemType.AreaExtraction,                   new SiCKeyGesture(Key.B,     ModifierKeys.Control)},
                {SiEBagelItemType.CuttingLineCreate,                    new SiCKeyGesture(Key.C,     ModifierKeys.Alt)},
                {SiEBagelItemType.EdgeMarginCreate,                     new SiCKeyGesture(Key.E,     ModifierKeys.Alt)},
                {SiEBagelItemType.FeatheringDesigner,                   new SiCKeyGesture(Key.F,     ModifierKeys.Alt)},
                {SiEBagelItemType.FeatheringCreate,                     new SiCKeyGesture(Key.F,     ModifierKeys.Alt)},
                {SiEBagelItemType.CenterLineView,                       new SiCKeyGesture(Key.M,     ModifierKeys.Alt)},
                {SiEBagelItemType.ConstructionPlacement,                new SiCKeyGesture(Key.H,     ModifierKeys.Alt)},
                {SiEBagelItemType.ShadingRisksReveal,                   new SiCKeyGesture(Key.R,     ModifierKeys.Alt)},
                {SiEBagelItemType.InsertionPathAlignment,               new SiCKeyGesture(Key.S,     ModifierKeys.Alt)},
                {SiEBagelItemType.RiskRegionCreate,                     new SiCKeyGesture(Key.R,     ModifierKeys.Alt)},
                {SiEBagelItemType.MarginReferenceLinesCreate,           new SiCKeyGesture(Key.B,     ModifierKeys.Alt)},
                {SiEBagelItemType.EmergenceProfileCreate,               new SiCKeyGesture(Key.X,     ModifierKeys.Alt)},
                {SiEBagelItemType.PowerRayCreate,                       new SiCKeyGesture(Key.N,     ModifierKeys.Alt)},
                {SiEBagelItemType.ContactSurfaceCreate,                 new SiCKeyGesture(Key.L,     ModifierKeys.Alt)},
                {SiEBagelItemType.SearchCircle,                         new SiCKeyGesture(Key.O,     ModifierKeys.Alt)},
                {SiEBagelItemType.NaturalEmergenceLinesCreate,          new SiCKeyGesture(Key.M,     ModifierKeys.Alt)},
                {SiEBagelItemType.MillingAxisCreate,                    new SiCKeyGesture(Key.S,     ModifierKeys.Alt)},
                {SiEBagelItemType.ContourLinesCreate,                   new SiCKeyGesture(Key.C,     ModifierKeys.Alt)},
                {SiEBagelItemType.IntraoralSelectionDeselection,        new SiCKeyGesture(Key.I,     ModifierKeys.Alt)},
                {SiEBagelItemType.ExtraoralGTMarginLineDesign,          new SiCKeyGesture(Key.E,     ModifierKeys.Alt)},
                {SiEBagelItemType.PreviousOcclusalPlaneDefinition,      new SiCKeyGesture(Key.P,     ModifierKeys.Alt)},
                {SiEBagelItemType.Underpreparations,                    new SiCKeyGesture(Key.U,     ModifierKeys.Alt)},
                {SiEToolAidFunction.OptimizationAreaCreate,             new SiCKeyGesture(Key.Z,     ModifierKeys.Control)},
                {SiEToolAidFunction.OptimizationAreaTightenCreate,      new SiCKeyGesture(Key.Y,     ModifierKeys.Control)},
                {SiEToolAidFunction.ExtendNeighbourSearchSettings,      new SiCKeyGesture(Key.D0,     ModifierKeys.Alt)},
                {SiEToolAidFunction.ClearSurfaceTagging,                new SiCKeyGesture(Key.Z,     ModifierKeys.Control | ModifierKeys.Alt)},
                {SiEShortcutAction.SiEWFAShortcutSelectionViewMoveView, new SiCKeyGesture(Key.None,  ModifierKeys.Shift, SiEActivationTrigger.Preview)},
                {SiEShortcutAction.SiEWFAShortcutSelectionViewZoom,     new SiCKeyGesture(Key.None,  ModifierKeys.Control, SiEActivationTrigger.Preview)},
                {SiEShortcutAction.SiEWFAShortcutSelectionAddToSelection,new SiCKeyGesture(Key.A,    ModifierKeys.Control, SiEActivationTrigger.OnClick)},
                {SiEShortcutAction.SiEWFAShortcutSelectionRejectSelection, new SiCKeyGesture(Key.Escape, ModifierKeys.None, SiEActivationTrigger.OnClick)}
            };

        /// <summary>
        /// Keys that are currently active. The value is a window input binding for a command
        /// registered through RegisterShortcut, or null for a shortcut action added by a GUI
        /// shortcut message. The key-down handler only checks for presence, so both kinds count as
        /// active there.
        /// </summary>
        private Dictionary<object, SiCWeakInputBinding> _dictUsedShortcuts =
            new Dictionary<object, SiCWeakInputBinding>();

        /// <summary>
        /// Runs once, from InitInstance, before anything reads the gesture table.
        /// </summary>
        private SiCShortcutManager()
        {
            // On hardware recognized by this check, the cursor Preview entries move from Return to
            // F8 and the Activate entries from Escape to F7, all without modifiers. Cursor5 has
            // only a Preview entry, so that is the only one changed for it. Because this happens
            // in the constructor, every later registration picks up the replaced gestures.
            if (SiCHWRecognizer.IsACTwo())
            {
                Key cursorActivation = Key.F8;
                Key cursorActivationCancel = Key.F7;

                _dictDefinedShortcuts[SiEMenuItemFunction.Cursor1Preview] = new SiCKeyGesture(cursorActivation, ModifierKeys.None);
                _dictDefinedShortcuts[SiEMenuItemFunction.Cursor1Activate] = new SiCKeyGesture(cursorActivationCancel, ModifierKeys.None);

                _dictDefinedShortcuts[SiEMenuItemFunction.Cursor2Preview] = new SiCKeyGesture(cursorActivation, ModifierKeys.None);
                _dictDefinedShortcuts[SiEMenuItemFunction.Cursor2Activate] = new SiCKeyGesture(cursorActivationCancel, ModifierKeys.None);

                _dictDefinedShortcuts[SiEMenuItemFunction.Cursor3Preview] = new SiCKeyGesture(cursorActivation, ModifierKeys.None);
                _dictDefinedShortcuts[SiEMenuItemFunction.Cursor3Activate] = new SiCKeyGesture(cursorActivationCancel, ModifierKeys.None);

                _dictDefinedShortcuts[SiEMenuItemFunction.Cursor4Preview] = new SiCKeyGesture(cursorActivation, ModifierKeys.None);
                _dictDefinedShortcuts[SiEMenuItemFunction.Cursor4Activate] = new SiCKeyGesture(cursorActivationCancel, ModifierKeys.None);

                _dictDefinedShortcuts[SiEMenuItemFunction.Cursor5Preview] = new SiCKeyGesture(cursorActivation, ModifierKeys.None);

            }

            // The handlers stay attached to the single instance; nothing in this class detaches
            // them, and Unregister only removes the message handler.
            SiCKeyboardManager.Instance.PreviewKeyUp += SiCKeyboardManager_PreviewKeyUp;
            SiCKeyboardManager.Instance.PreviewKeyDown += SiCKeyboardManager_PreviewKeyDown;
            // The pressed list is only read and written from the two key handlers.
            _pressedKeyGestures = new List<KeyValuePair<object, SiCKeyGesture>>();
        }

        /// <summary>
        /// Every read goes through InitInstance, so the first reader creates the manager and
        /// subscribes it to the GUI shortcut message.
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
        /// Registration with the message manager happens only when the instance is first created,
        /// so repeated calls do not add the handler twice.
        /// </summary>
        public static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCShortcutManager();
                _instance.Register();
            }
        }

        /// <summary>
        /// Subscribes OnMessageGuiShortcutAction to the GUI shortcut action message. This is how
        /// shortcut actions become active without any command behind them.
        /// </summary>
        private void Register()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIShortcutAction)).Register(
                new SiCAPIMessageHandler<SiSMessageGUIShortcutActionData>.MsgDelegate(OnMessageGuiShortcutAction));
        }

        /// <summary>
        /// A new delegate to the same instance method on the same target compares equal to the one
        /// passed in Register.
        /// </summary>
        public void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIShortcutAction)).Unregister(
                new SiCAPIMessageHandler<SiSMessageGUIShortcutActionData>.MsgDelegate(OnMessageGuiShortcutAction));
        }

        /// <summary>
        /// Register mode adds the action with a null binding only if it is absent, so an existing
        /// command binding for the same key is kept. Unregister mode removes the entry whatever its
        /// value. Any other mode is ignored.
        /// </summary>
        private void OnMessageGuiShortcutAction(SiSMessageGUIShortcutActionData data)
        {
            if (data.m_eMode == SiERegisterMode.Register && !_dictUsedShortcuts.ContainsKey(data.m_eAction))
            {
                _dictUsedShortcuts.Add(data.m_eAction, null);
            }
            else if (data.m_eMode == SiERegisterMode.Unregister)
            {
                _dictUsedShortcuts.Remove(data.m_eAction);
            }
        }

        /// <summary>
        /// Posts a workflow shortcut message carrying the action and whether it is being activated
        /// or previewed. The key handlers choose the mode so that press and release can be told
        /// apart, as traced there.
        /// </summary>
        private void SendMessageWFAShortcutAction(SiEShortcutAction currentAction, SiEActivationMode activationMode = SiEActivationMode.Activate)
        {
            SiSMessageWFAShortcutActionData data = new SiSMessageWFAShortcutActionData();
            data.m_eAction = currentAction;
            data.m_eCurrentActivationMode = activationMode;
            new SiCAPIMessageWFAShortcutAction(data).Post();
        }

        /// <summary>
        /// Returns true when the key ends up bound to this command and false when the table has no
        /// gesture for it. If the key already has a live binding to the same command, nothing
        /// changes. A binding to another command is first removed without a command filter, so the
        /// removal is unconditional, and then a new binding is made.
        /// </summary>
        private bool RegisterShortcutInternal(object key, ICommand command)
        {
            SiCWeakInputBinding binding = GetInputBindingForKey(key);
            if (binding != null)
            {
                if (binding.CompareCommand(command))
                {
                    return true;
                }
                else
                {
                    UnregisterShortcutInternal(key);
                }
            }

            SiCKeyGesture gesture = GetGestureForKey(key);
            if (gesture != null)
            {
                // An entry without a binding, left by a GUI shortcut message, is replaced here.
                _dictUsedShortcuts.Remove(key);
                AddInputBinding(key, command, gesture);
                return true;
            }

            return false;
        }

        /// <summary>
        /// With a command, the binding is removed only if it belongs to that command, so one caller
        /// cannot drop another's shortcut. Without one, as called from RegisterShortcutInternal, it
        /// is removed unconditionally. Null-valued entries from GUI messages are left in place,
        /// because GetInputBindingForKey returns null for them.
        /// </summary>
        private void UnregisterShortcutInternal(object key, ICommand command = null)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            SiCWeakInputBinding binding = GetInputBindingForKey(key);
            if (binding != null)
            {
                if (command != null && !binding.CompareCommand(command))
                {
                    return;
                }

                RemoveInputBinding(key, binding);
            }
        }

        /// <summary>
        /// Wraps the command and gesture in a weak input binding before attaching it.
        /// </summary>
        private void AddInputBinding(object key, ICommand command, SiCKeyGesture gesture)
        {
            SiCWeakInputBinding binding = new SiCWeakInputBinding(command, gesture);
            AddInputBinding(key, binding);
        }

        /// <summary>
        /// Dictionary.Add throws if the key is already present. That is why
        /// RegisterShortcutInternal removes any null-valued entry first.
        /// </summary>
        private void AddInputBinding(object key, SiCWeakInputBinding binding)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (binding == null)
            {
                throw new ArgumentNullException("binding");
            }

            // The binding goes into the InputBindings of each window open at this moment; this
            // method does not attach it to windows opened later. With no application or window
            // collection, only the dictionary entry is recorded.
            if (System.Windows.Application.Current?.Windows != null)
            {
                foreach (Window window in System.Windows.Application.Current.Windows)
                {
                    if (window != null && window.InputBindings != null)
                    {
                        window.InputBindings.Add(binding);
                    }
                }
            }
            _dictUsedShortcuts.Add(key, binding);
        }

        /// <summary>
        /// Detaches the binding from the currently open windows and drops the key, so a later
        /// registration for the key starts fresh.
        /// </summary>
        private void RemoveInputBinding(object key, SiCWeakInputBinding binding)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (binding == null)
            {
                throw new ArgumentNullException("binding");
            }

            if (System.Windows.Application.Current != null && System.Windows.Application.Current.Dispatcher != null)
            {
                foreach (Window window in System.Windows.Application.Current.Windows)
                {
                    if (window != null && window.InputBindings != null)
                    {
                        window.InputBindings.Remove(binding);
                    }
                }
            }
            // The key is dropped even when no application is running.
            _dictUsedShortcuts.Remove(key);
        }

        /// <summary>
        /// Returns null in three cases: the key is absent; the key is present with a null value (a
        /// GUI-message entry, which stays in the dictionary); or the binding is no longer alive. In
        /// the last case the binding is also detached and removed, so a lookup can change
        /// _dictUsedShortcuts.
        /// </summary>
        private SiCWeakInputBinding GetInputBindingForKey(object key)
        {
            if (!_dictUsedShortcuts.ContainsKey(key))
            {
                return null;
            }

            var binding = _dictUsedShortcuts[key];
            if (binding != null && !binding.IsAlive())
            {
                RemoveInputBinding(key, binding);
                return null;
            }
            return binding;
        }

        /// <summary>
        /// The command object itself is the key, so it only gets a gesture if it equals a key of
        /// _dictDefinedShortcuts; otherwise this returns false.
        /// </summary>
        public bool RegisterShortcut(ICommand command)
        {
            return RegisterShortcut(command, command);
        }

        /// <summary>
        /// Null arguments throw. Off the UI thread the work is marshalled with Invoke, which blocks
        /// until it has run, so ret holds the real result when returned. With no application or
        /// dispatcher nothing is registered and false is returned.
        /// </summary>
        public bool RegisterShortcut(object key, ICommand command)
        {
            bool ret = false;
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }

            if (System.Windows.Application.Current != null && System.Windows.Application.Current.Dispatcher != null)
            {
                if (!System.Windows.Application.Current.Dispatcher.CheckAccess())
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                        new Action(() =>
                        {
                            ret = RegisterShortcutInternal(key, command);
                        }));
                }
                else
                {
                    ret = RegisterShortcutInternal(key, command);
                }
            }

            return ret;
        }

        /// <summary>
        /// Same guards as RegisterShortcut. Off the UI thread, though, the removal is queued with
        /// BeginInvoke, and this method returns before it runs.
        /// </summary>
        public void UnregisterShortcut(object key, ICommand command)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }

            if (System.Windows.Application.Current != null && System.Windows.Application.Current.Dispatcher != null)
            {
                if (!System.Windows.Application.Current.Dispatcher.CheckAccess())
                {
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(
                        DispatcherPriority.Normal,
                        new Action(() =>
                        {
                            UnregisterShortcutInternal(key, command);
                        }));
                }
                else
                {
                    UnregisterShortcutInternal(key, command);
                }
            }
        }

        /// <summary>
        /// Public lookup of the defined gesture, giving null when the key has no entry. A null key
        /// throws from the dictionary.
        /// </summary>
        public SiCKeyGesture GetGestureForKey(object key)
        {
            if (!_dictDefinedShortcuts.ContainsKey(key))
            {
                return null;
            }

            return _dictDefinedShortcuts[key];
        }

        /// <summary>
        /// Scans the whole table on each key down and considers only SiEShortcutAction keys, which
        /// are the entries that carry activation triggers. Other entries act here only through
        /// window input bindings. A matching action must also be present in _dictUsedShortcuts,
        /// either bound or added by a GUI message.
        /// </summary>
        private void SiCKeyboardManager_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            foreach (var keyGesture in _dictDefinedShortcuts)
            {
                if (keyGesture.Key is SiEShortcutAction)
                {
                    if (keyGesture.Value.Matches(sender, e))
                    {
                        if (_dictUsedShortcuts.ContainsKey(keyGesture.Key))
                        {
                            // Preview-triggered actions (view move, zoom) are activated on press,
                            // and OnClickPreview actions are previewed on press. OnClick actions
                            // (add to selection, reject selection) send nothing until release.
                            // Each matching key down sends again; only the recording below is
                            // limited to once per press.
                            switch (keyGesture.Value.CurrentActivationTrigger)
                            {
                                case SiEActivationTrigger.Preview:
                                    SendMessageWFAShortcutAction((SiEShortcutAction)keyGesture.Key, SiEActivationMode.Activate);
                                    break;
                                case SiEActivationTrigger.OnClickPreview:
                                    SendMessageWFAShortcutAction((SiEShortcutAction)keyGesture.Key, SiEActivationMode.Preview);
                                    break;
                            }

                            // KeyValuePair equality compares both key and gesture, so an action
                            // stays in the list once, and is logged once, until the up handler
                            // removes it.
                            if (!_pressedKeyGestures.Contains(keyGesture))
                            {
                                _pressedKeyGestures.Add(keyGesture);
                                // The analytics text is built from modifiers and key, giving
                                // something like "Control+A", or "Shift+None" for the view-move
                                // gesture. The subsystem is null when no product state is set.
                                SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "shortcut", new
                                {
                                    shortcut = $"{keyGesture.Value.Modifiers}+{keyGesture.Value.CurrentKey}",
                                    subsystem = SiCLogger.ProductState?.ActiveSubSystem
                                });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the list backwards so RemoveAt does not skip the next element. A gesture with a
        /// real key ends its press when the release event matches it. A modifier-only gesture
        /// (Key.None, such as Shift for view move) ends when the event no longer matches it. The
        /// closing message reverses the press: Preview actions go back to Preview, while OnClick
        /// and OnClickPreview actions are activated.
        /// </summary>
        private void SiCKeyboardManager_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            for (int i = _pressedKeyGestures.Count - 1; i >= 0; i--)
            {
                var keyGesture = _pressedKeyGestures[i];
                if (((keyGesture.Value.CurrentKey != Key.None && keyGesture.Value.Matches(sender, e)))
                    || (keyGesture.Value.CurrentKey == Key.None && !keyGesture.Value.Matches(sender, e)))
                {
                    // Trace: Shift down sends MoveView with Activate and records it. A later key
                    // up for which the Shift gesture no longer matches sends MoveView with Preview
                    // and removes the entry. For Ctrl+A, nothing is sent on press; the matching
                    // release sends Activate.
                    switch (keyGesture.Value.CurrentActivationTrigger)
                    {
                        case SiEActivationTrigger.Preview:
                            SendMessageWFAShortcutAction((SiEShortcutAction)keyGesture.Key, SiEActivationMode.Preview);
                            break;
                        case SiEActivationTrigger.OnClick:
                        case SiEActivationTrigger.OnClickPreview:
                            SendMessageWFAShortcutAction((SiEShortcutAction)keyGesture.Key, SiEActivationMode.Activate);
                            break;
                    }
                    // An entry that does not end on this event stays in the list and is checked
                    // again on each later key up.
                    _pressedKeyGestures.RemoveAt(i);
                }
            }
        }
    }
}
