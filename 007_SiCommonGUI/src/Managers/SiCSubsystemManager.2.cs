/*
 * A singleton turns two kinds of incoming workflow messages into UI state that WPF can bind to.
 * Static MessageDelegatesHandler events hand each message to a handler, which only puts it on a
 * SiCCommandQueue; that queue's ProcessCommand handler does the real work. Enable-window messages
 * update the enabled state, visibility and tooltip of a registered tab command, and one of them
 * can shut down the application. Activate-subsystem messages rebuild the full set of panel
 * visibilities from scratch, record the active subsystem and then assign each property, which
 * raises PropertyChanged only when its value changes. The _optionDrawerVisible flag, set by
 * SetDebugOptionDrawVisible, decides whether the right drawer may be shown on the next activation.
 */
namespace SiCommonGUI.Managers
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;

    using VelleVan;
    using VelleVan.Consts;

    using SiCommonGUI.Commands;
    using SiCommonGUI.Commands.WorkflowMessage;
    using SiCommonGUI.Commands.WorkflowMessage.Level1;
    using SiCommonGUI.Component;
    using SiCommonGUI.Controls.StepMenu;
    using SiCommonGUI.Diagnostics;

    using FenraNo;
    using FenraNo.Base;
    using FenraNo.ContextFx;
    using FenraNo.Diagnostics;
    using FenraNo.StepMenu;
    using System.Runtime.CompilerServices;
    using SiCommonGUI.MessageHandler;

    /// <summary>
    /// Description of SISubsystemManager.
    ///
    /// The manager controls the visibility of the 4 major subsystems, which are pinned in the horizontal 
    /// bar and m_DrawerLeft.
    ///
    /// This is only a kind of switch. It does not load or unload any resource.
    /// </summary>
    public class SiCSubsystemManager : INotifyPropertyChanged
    {
        /// <summary>
        /// The singleton is created eagerly when the type is first initialized. Its private
        /// constructor runs once and subscribes to the static message events, so the instance keeps
        /// receiving messages until UnregisterMessages is called.
        /// </summary>
        private readonly static SiCSubsystemManager _instance
                = new SiCSubsystemManager();

        /// <summary>
        /// Every Visibility field starts Hidden, so bindings see all panels hidden until the first
        /// activate-subsystem command is processed.
        /// </summary>
        private Visibility restorationSelectionVisibility = Visibility.Hidden;
        /// <summary>
        /// The activation handler never assigns this property, so only outside callers change it
        /// through the public setter.
        /// </summary>
        public Visibility RestorationSelectionVisibility
        {
            get
            {
                return this.restorationSelectionVisibility;
            }
            set
            {
                // The equality guard keeps PropertyChanged from firing when the value is
                // unchanged. This matters because the activation handler reassigns many properties
                // on every activation, and only the ones whose value actually changes should
                // notify listeners.
                if (restorationSelectionVisibility == value)
                    return;

                restorationSelectionVisibility = value;
                // The string passed here must match the property name exactly, or WPF bindings to
                // this property will not refresh.
                InvokePropertyChanged(new PropertyChangedEventArgs("RestorationSelectionVisibility"));
            }
        }

        private Visibility mainSceneVisibility = Visibility.Hidden;
        /// <summary>
        /// The setter is public, but the activation handler also assigns this property. Any value
        /// set from outside is overwritten on the next processed activation.
        /// </summary>
        public Visibility MainSceneVisibility
        {
            get
            {
                return this.mainSceneVisibility;
            }
            set
            {
                if (mainSceneVisibility == value)
                    return;

                mainSceneVisibility = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("MainSceneVisibility"));
            }
        }

        private Visibility debugOptionDrawerVisibility = Visibility.Hidden;
        /// <summary>
        /// The activation handler does not touch this property; it changes only through its public
        /// setter.
        /// </summary>
        public Visibility DebugOptionDrawerVisibility
        {
            get
            {
                return this.debugOptionDrawerVisibility;
            }
            set
            {
                if (debugOptionDrawerVisibility == value)
                    return;

                debugOptionDrawerVisibility = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("DebugOptionDrawerVisibility"));
            }
        }

        private Visibility administrationVisibility = Visibility.Hidden;
        public Visibility AdministrationVisibility
        {
            get
            {
                return this.administrationVisibility;
            }
            // The private setter means only the activation handler in this class writes the value;
            // outside code can only read or bind to it.
            private set
            {
                if (administrationVisibility == value)
                    return;

                administrationVisibility = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("AdministrationVisibility"));
            }
        }

        private Visibility aquisitionVisibility = Visibility.Hidden;
        public Visibility AquisitionVisibility
        {
            get
            {
                return this.aquisitionVisibility;
            }
            private set
            {
                if (aquisitionVisibility == value)
                    return;

                aquisitionVisibility = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("AquisitionVisibility"));
            }
        }

        /// <summary>
        /// This value is a bool rather than a Visibility. The activation handler leaves it
        /// untouched, so it changes only through its public setter.
        /// </summary>
        private bool toothselectorVisibility = false;
        public bool ToothselectorVisibility
        {
            get
            {
                return this.toothselectorVisibility;
            }
            set
            {
                if (toothselectorVisibility == value)
                    return;

                toothselectorVisibility = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("ToothselectorVisibility"));
            }
        }

        private Visibility marginVisibility = Visibility.Hidden;
        public Visibility MarginVisibility
        {
            get
            {
                return this.marginVisibility;
            }
            private set
            {
                if (marginVisibility == value)
                    return;

                marginVisibility = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("MarginVisibility"));
            }
        }

        private Visibility restorationVisibility = Visibility.Hidden;
        public Visibility RestorationVisibility
        {
            get
            {
                return this.restorationVisibility;
            }
            private set
            {
                if (restorationVisibility == value)
                    return;

                restorationVisibility = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("RestorationVisibility"));
            }
        }

        private Visibility millVisibility = Visibility.Hidden;
        public Visibility MillVisibility
        {
            get
            {
                return this.millVisibility;
            }
            private set
            {
                if (millVisibility == value)
                    return;

                millVisibility = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("MillVisibility"));
            }
        }

        private Visibility portalVisibility = Visibility.Hidden;
        public Visibility PortalVisibility
        {
            get
            {
                return this.portalVisibility;
            }
            private set
            {
                if (portalVisibility == value)
                    return;

                portalVisibility = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("PortalVisibility"));
            }
        }

        private Visibility configurationVisibility = Visibility.Hidden;
        public Visibility ConfigurationVisibility
        {
            get
            {
                return this.configurationVisibility;
            }
            private set
            {
                if (configurationVisibility == value)
                    return;

                configurationVisibility = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("ConfigurationVisibility"));
            }
        }

        private Visibility exportVisibility = Visibility.Hidden;
        public Visibility ExportVisibility
        {
            get
            {
                return this.exportVisibility;
            }
            private set
            {
                if (exportVisibility == value)
                    return;

                exportVisibility = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("ExportVisibility"));
            }
        }

        private Visibility treatmentVisibility = Visibility.Hidden;
        public Visibility TreatmentVisibility
        {
            get
            {
                return this.treatmentVisibility;
            }
            private set
            {
                if (treatmentVisibility == value)
                    return;

                treatmentVisibility = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("TreatmentVisibility"));
            }
        }

        private Visibility stackCollectVisibility = Visibility.Hidden;
        public Visibility StackCollectVisibility
        {
            get
            {
                return this.stackCollectVisibility;
            }
            private set
            {
                if (stackCollectVisibility == value)
                    return;

                stackCollectVisibility = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("StackCollectVisibility"));
            }
        }

        private Visibility stackDesignVisibility = Visibility.Hidden;
        public Visibility StackDesignVisibility
        {
            get
            {
                return this.stackDesignVisibility;
            }
            private set
            {
                if (stackDesignVisibility == value)
                    return;

                stackDesignVisibility = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("StackDesignVisibility"));
            }
        }

        private Visibility stackMillVisibility = Visibility.Hidden;
        public Visibility StackMillVisibility
        {
            get
            {
                return this.stackMillVisibility;
            }
            private set
            {
                if (stackMillVisibility == value)
                    return;

                stackMillVisibility = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("StackMillVisibility"));
            }
        }

        /// <summary>
        /// The final value is Visible only when the activated subsystem's case asks for the drawer
        /// and _optionDrawerVisible is also true at processing time.
        /// </summary>
        private Visibility crystalOptionDrawerVisibility = Visibility.Hidden;
        /// <summary>
        /// Visibility of the right drawer, which has a delayed hiding if the mouse leaves it
        /// </summary>
        public Visibility CrystalOptionDrawerVisibility
        {
            get
            {
                return this.crystalOptionDrawerVisibility;
            }
            set
            {
                if (crystalOptionDrawerVisibility == value)
                    return;

                crystalOptionDrawerVisibility = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("CrystalOptionDrawerVisibility"));
            }
        }

        /// <summary>
        /// Like ToothselectorVisibility, this is a bool that the activation handler never assigns.
        /// </summary>
        private bool dockBarRestorationModeVisibility = false;
        /// <summary>
        ///  Visibility of frame to show restoration mode in dockbar
        /// </summary>
        /// 
        public bool DockBarRestorationModeVisibility
        {
            get
            {
                return dockBarRestorationModeVisibility;
            }
            set
            {
                if (dockBarRestorationModeVisibility == value)
                    return;

                dockBarRestorationModeVisibility = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("DockBarRestorationModeVisibility"));
            }

        }

        /// <summary>
        /// The activation handler sets this to Visible only in the acquisition case, and only under
        /// the device/product condition there. Every other activation hides it.
        /// </summary>
        private Visibility thumbnailBarVisibility = Visibility.Hidden;

        /// <summary>
        /// DesignPage thumbnail bar visibility
        /// </summary>
        public Visibility ThumbnailBarVisibility
        {
            get
            {
                return this.thumbnailBarVisibility;
            }
            private set
            {
                if (thumbnailBarVisibility == value)
                    return;

                thumbnailBarVisibility = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("ThumbnailBarVisibility"));
            }
        }

        /// <summary>
        /// The field holds an all-zero Thickness until the first activation assigns either the
        /// default top offset of -50 or the acquisition alternative.
        /// </summary>
        private Thickness mainSceneHintMargin;

        /// <summary>
        /// MainScene hint margin
        /// </summary>
        public Thickness MainSceneHintMargin
        {
            get
            {
                return this.mainSceneHintMargin;
            }
            private set
            {
                // Thickness equality compares all four sides, so reassigning the same margin on
                // each activation raises no notification.
                if (mainSceneHintMargin == value)
                    return;

                mainSceneHintMargin = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("MainSceneHintMargin"));
            }
        }

        /// <summary>
        /// SetDebugOptionDrawVisible writes this gate and the activation handler reads it. Changing
        /// the flag does not update CrystalOptionDrawerVisibility by itself; the change takes
        /// effect only when the next activation is processed.
        /// </summary>
        private bool _optionDrawerVisible = false;

        /// <summary>
        /// The main window is looked up and cached lazily by ValidateCommonMainWindow, and is read
        /// only when the close-application message arrives.
        /// </summary>
        private SiCCommonMainWindow _commonMainWindow;
        /// <summary>
        /// Incoming enable-window messages are enqueued here and handled later in
        /// OnMessageQueueGUIEnableWindowLevel1_ProcessCommand, which receives the message data
        /// through the event args.
        /// </summary>
        private readonly SiCCommandQueue<SWorkflowMessageMapLevel1Data> messageQueueGUIEnableWindowLevel1;
        /// <summary>
        /// Activate-subsystem messages follow the same queue-then-process path into
        /// OnMessageQueueGUIActivateSubsystemLevel1_ProcessCommand.
        /// </summary>
        private readonly SiCCommandQueue<SiSActivateSubsystemLevel1Data> MessageQueueGuiActivateSubsystemLevel1;

        /// <summary>
        /// Active subsystem. This is used to block external requests coming over workflow messages, 
        /// but is also a switch to control the content of the left drawer.
        /// </summary>
        private VelleVan.Consts.ESubsystemMap _activeSubsystem = VelleVan.Consts.ESubsystemMap.SUB_UNDEFINED;
        /// <summary>
        /// Used to track the current view during Next/Back tabs can be changed without message call
        /// </summary>
        public const string PropCurrentSubSystem = "CurrentSubSystem";
        /// <summary>
        /// This list fixes the tab order used by the previous/next lookups. SUB_CONFIGURATION is
        /// not in it, so both lookups return SUB_UNDEFINED for configuration.
        /// </summary>
        private readonly List<VelleVan.Consts.ESubsystemMap> SubsystemOrderList = new List<VelleVan.Consts.ESubsystemMap>()
        {
            VelleVan.Consts.ESubsystemMap.SUB_ADMINISTRATION,
            VelleVan.Consts.ESubsystemMap.SUB_ACQUISITION,
            VelleVan.Consts.ESubsystemMap.SUB_MARGIN,
            VelleVan.Consts.ESubsystemMap.SUB_RESTORATION,
            VelleVan.Consts.ESubsystemMap.SUB_MILL,
            VelleVan.Consts.ESubsystemMap.SUB_PORTAL,
            VelleVan.Consts.ESubsystemMap.SUB_STACK_COLLECT,
            VelleVan.Consts.ESubsystemMap.SUB_STACK_DESIGN,
            VelleVan.Consts.ESubsystemMap.SUB_STACK_MILL,
            VelleVan.Consts.ESubsystemMap.SUB_TREATMENT,
            VelleVan.Consts.ESubsystemMap.SUB_EXPORT,

        };

        /// <summary>
        /// Both queues are created and their handlers attached before RegisterMessages subscribes.
        /// A message that arrives right after subscription therefore always finds a queue with a
        /// processing handler.
        /// </summary>
        private SiCSubsystemManager()
        {
            messageQueueGUIEnableWindowLevel1 = new SiCCommandQueue<SWorkflowMessageMapLevel1Data>();
            messageQueueGUIEnableWindowLevel1.ProcessCommand += this.OnMessageQueueGUIEnableWindowLevel1_ProcessCommand;

            MessageQueueGuiActivateSubsystemLevel1 = new SiCCommandQueue<SiSActivateSubsystemLevel1Data>();
            MessageQueueGuiActivateSubsystemLevel1.ProcessCommand += OnMessageQueueGUIActivateSubsystemLevel1_ProcessCommand;

            this.RegisterMessages();
        }

        /// <summary>
        /// Subscribing to static events means the static delegate lists keep references to this
        /// instance.
        /// </summary>
        private void RegisterMessages()
        {
            MessageDelegatesHandler.ActivateSubsystemLevel1Arrived += this.MessageDelegatesHandler_ActivateSubsystemLevel1Arrived;
            MessageDelegatesHandler.EnableWindowLevel1Arrived      += this.MessageDelegatesHandler_EnableWindowLevel1Arrived;
        }

        /// <summary>
        /// This handler only unwraps the event args and passes on the level-1 enable-window data.
        /// </summary>
        private void MessageDelegatesHandler_EnableWindowLevel1Arrived(object sender, WorkflowMessageMapLevel1DataEventArgs e)
        {
            this.OnMessageGuiEnableWindowLevel1Arrived(e.Data);
        }

        private void MessageDelegatesHandler_ActivateSubsystemLevel1Arrived(object sender, SubsystemMapEventArgs e)
        {
            this.OnMessageGuiActivateSubsystemLevel1Arrived(e.Data);
        }

        /// <summary>
        /// After this call, incoming messages no longer reach either queue. Items that were already
        /// enqueued are left to the queue.
        /// </summary>
        public void UnregisterMessages()
        {
            MessageDelegatesHandler.ActivateSubsystemLevel1Arrived -= this.MessageDelegatesHandler_ActivateSubsystemLevel1Arrived;
            MessageDelegatesHandler.EnableWindowLevel1Arrived      -= this.MessageDelegatesHandler_EnableWindowLevel1Arrived;
        }

        /// <summary>
        /// The method does no UI work itself; it defers everything to the queue's ProcessCommand
        /// handler.
        /// </summary>
        private void OnMessageGuiEnableWindowLevel1Arrived(SWorkflowMessageMapLevel1Data data)
        {
            messageQueueGUIEnableWindowLevel1.Enqueue(data);
        }
               
        /// <summary>
        /// The handler finds the tab command for the element and always copies the enabled flag.
        /// IsVisible changes only when the nullable isVisible has a value, and the tooltip changes
        /// only when it is not EDTT_NONE, so a message without one keeps the earlier tooltip. The
        /// shutdown check runs whether or not a command was found.
        /// </summary>
        private void OnMessageQueueGUIEnableWindowLevel1_ProcessCommand(object sender, SiCHandledEventArgs<SWorkflowMessageMapLevel1Data> args)
        {

            SWorkflowMessageMapLevel1Data data = args.Data;

            // The lookup builds a level-1 workflow-action message from the element and resolves it
            // through the tab registry. It returns null when no command is registered for that
            // element.
            SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> uiCommand = SiCWFMLevel<SiCAPIMessageWorkflowActionLevel1, SiCWFM1Tabs>.Get(new SiCAPIMessageWorkflowActionLevel1(data.eElement));
            if (uiCommand != null)
            {
                uiCommand.Enabled = data.bEnableWindow;

                if (data.isVisible != null)
                    uiCommand.IsVisible = data.isVisible.Value;

                if (data.eTooltip != SiEDisabledToolTip.EDTT_NONE)
                    uiCommand.Tooltip = data.eTooltip;
            }

            // Only the close-application element with enable set to true triggers shutdown; the
            // same element with false just updates its command as above.
            if (data.eElement == EWorkflowMessageMapLevel1.WM1ConfigCloseApplicationEnable
                && data.bEnableWindow)
            {
                // ShutDownAllowed is set on the main window before Shutdown is called, whenever
                // that window can be resolved. If it cannot, Shutdown is still called.
                if (this.ValidateCommonMainWindow())
                {
                    // Close the applicaiton
                    _commonMainWindow.ShutDownAllowed = true;
                }

                // Shut down the application
                Application.Current.Shutdown();
            }

        }

        /// <summary>
        /// Like the enable-window path, the method only enqueues; all visibility work happens when
        /// the queue processes the item.
        /// </summary>
        private void OnMessageGuiActivateSubsystemLevel1Arrived(SiSActivateSubsystemLevel1Data data)
        {
            MessageQueueGuiActivateSubsystemLevel1.Enqueue(data);
        }

        /// <summary>
        /// Used to track the current view during Next/Back tabs can be changed without message call
        /// </summary>
        public VelleVan.Consts.ESubsystemMap CurrentSubSystem
        {
            get => _currentSubSystem;
            // The name comes from the PropCurrentSubSystem constant, so the notification and any
            // listener checking the name use the same string.
            set
            {
                if (_currentSubSystem != value)
                {
                    _currentSubSystem = value;
                    InvokePropertyChanged(new PropertyChangedEventArgs(PropCurrentSubSystem));
                }
            }
        }
        /// <summary>
        /// The field starts SUB_UNDEFINED and changes only when an activation is processed.
        /// </summary>
        private VelleVan.Consts.ESubsystemMap _currentSubSystem = VelleVan.Consts.ESubsystemMap.SUB_UNDEFINED;

        /// <summary>
        /// Each processed activation recomputes the whole panel state. All local values start
        /// hidden, the switch turns on what the requested subsystem needs, the drawer gate is
        /// applied, and then every property is assigned at once.
        /// </summary>
        private void OnMessageQueueGUIActivateSubsystemLevel1_ProcessCommand(object sender, SiCHandledEventArgs<SiSActivateSubsystemLevel1Data> args)
        {
            var subsystem = args.Data.m_eActiveSubsystem;

            // The false argument is passed into the lookup message. If no command is registered
            // for this subsystem, the method returns without changing any visibility or the active
            // subsystem.
            SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1> uiCommand = SiCWFMLevel<SiCAPIMessageGUIActivateSubsystemLevel1, SiCWFM1ActivateSubsystem>.Get(new SiCAPIMessageGUIActivateSubsystemLevel1(subsystem, false));
            if (uiCommand != null)
            {
                // Because every local starts Hidden, any panel the chosen case does not switch on
                // becomes hidden, including the previously active subsystem's panel.
                Visibility administrationVisibility = Visibility.Hidden;
                Visibility  aquisationVisibility    = Visibility.Hidden;
                Visibility  marginVisibility        = Visibility.Hidden;
                Visibility  restorationVisibility   = Visibility.Hidden;
                Visibility  millVisibility          = Visibility.Hidden;
                Visibility  portalVisibility        = Visibility.Hidden;
                Visibility  configurationVisiblity  = Visibility.Hidden;
                Visibility  crystalOptionDrawVis    = Visibility.Hidden;
                Visibility  sceneVisibility         = Visibility.Hidden;
                Visibility  stackCollectVisibility  = Visibility.Hidden;
                Visibility  stackDesignVisibility   = Visibility.Hidden;
                Visibility  stackMillVisibility     = Visibility.Hidden;
                Visibility  treatmentVis            = Visibility.Hidden;
                Visibility  exportVis               = Visibility.Hidden;
                Visibility  thumbnailBarVis         = Visibility.Hidden;

                // By default, this is -50 to fit with the top of the main window. 
                // This value can change for certain tabs and products.
                Thickness   sceneHintMargin         = new Thickness(0, -50, 0, 0);
                
                try
                {
                    VelleVan.Consts.ESubsystemMap currSubsystem = GetActiveSubsystem();

                    // Each recognized case makes its own panel visible, usually also the right
                    // drawer and main scene, and records the subsystem as active. The default
                    // case, for example SUB_UNDEFINED, hides every panel and leaves
                    // _activeSubsystem unchanged, so CurrentSubSystem keeps its previous value.
                    switch (subsystem)
                    {
                        // Administration shows the drawer but not the main scene.
                        case VelleVan.Consts.ESubsystemMap.SUB_ADMINISTRATION:
                            administrationVisibility        = Visibility.Visible;
                            crystalOptionDrawVis            = Visibility.Visible;
                            SetActiveSubsystem(subsystem);
                            break;
                        case VelleVan.Consts.ESubsystemMap.SUB_ACQUISITION:
                            aquisationVisibility            = Visibility.Visible;
                            sceneVisibility                 = Visibility.Visible;
                            crystalOptionDrawVis            = Visibility.Visible;
                            SiCApplicationInformationManager appInfo = SiCApplicationInformationManager.Instance;
                            // The thumbnail bar is shown when an acquire device is known, or when
                            // the product is neither of the two listed values. Example: undefined
                            // device on one of those two products gives margin (370,20,0,0) and a
                            // hidden bar; any other combination gives a visible bar and keeps the
                            // (0,-50,0,0) margin.
                            if (SiCAcquireDeviceModel.Instance.AcquireDevice != EGUIAcquireDevice.eUndefined ||
                                (appInfo.ProductInfo.eProduct != EProduct.ePrimeScanAC &&
                                appInfo.ProductInfo.eProduct != EProduct.ePrimeAC))
                            {
                                thumbnailBarVis = Visibility.Visible;
                            }
                            else
                            {
                                sceneHintMargin = new Thickness(370, 20, 0, 0);
                            }
                            
                            SetActiveSubsystem(subsystem);
                            break;

                        case VelleVan.Consts.ESubsystemMap.SUB_MARGIN:
                            marginVisibility                = Visibility.Visible;
                            crystalOptionDrawVis            = Visibility.Visible;
                            sceneVisibility                 = Visibility.Visible;

                            SetActiveSubsystem(subsystem);
                            break;

                        case VelleVan.Consts.ESubsystemMap.SUB_TREATMENT:
                            treatmentVis                    = Visibility.Visible;
                            crystalOptionDrawVis            = Visibility.Visible;
                            sceneVisibility                 = Visibility.Visible;

                            SetActiveSubsystem(subsystem);
                            break;

                        case VelleVan.Consts.ESubsystemMap.SUB_EXPORT:
                            exportVis                       = Visibility.Visible;
                            crystalOptionDrawVis            = Visibility.Visible;
                            sceneVisibility                 = Visibility.Visible;

                            SetActiveSubsystem(subsystem);
                            break;

                        case VelleVan.Consts.ESubsystemMap.SUB_RESTORATION:
                            restorationVisibility           = Visibility.Visible;
                            crystalOptionDrawVis            = Visibility.Visible;
                            sceneVisibility                 = Visibility.Visible;
                            SetActiveSubsystem(subsystem);
                            break;

                        case VelleVan.Consts.ESubsystemMap.SUB_MILL:
                            millVisibility                  = Visibility.Visible;
                            crystalOptionDrawVis            = Visibility.Visible;
                            sceneVisibility                 = Visibility.Visible;

                            SetActiveSubsystem(subsystem);
                            break;

                        case VelleVan.Consts.ESubsystemMap.SUB_PORTAL:
                            portalVisibility                = Visibility.Visible;
                            crystalOptionDrawVis            = Visibility.Visible;
                            sceneVisibility                 = Visibility.Visible;

                            SetActiveSubsystem(subsystem);
                            break;
                        // Configuration shows only its own panel; the drawer and main scene stay
                        // hidden.
                        case VelleVan.Consts.ESubsystemMap.SUB_CONFIGURATION:
                            configurationVisiblity          = Visibility.Visible;
                            SetActiveSubsystem(subsystem);
                            break;


                        case VelleVan.Consts.ESubsystemMap.SUB_STACK_COLLECT:
                            stackCollectVisibility          = Visibility.Visible;
                            crystalOptionDrawVis            = Visibility.Visible;
                            sceneVisibility                 = Visibility.Visible;

                            SetActiveSubsystem(subsystem);
                            break;

                        case VelleVan.Consts.ESubsystemMap.SUB_STACK_DESIGN:
                            stackDesignVisibility           = Visibility.Visible;
                            crystalOptionDrawVis            = Visibility.Visible;
                            sceneVisibility                 = Visibility.Visible;

                            SetActiveSubsystem(subsystem);
                            break;

                        case VelleVan.Consts.ESubsystemMap.SUB_STACK_MILL:
                            stackMillVisibility             = Visibility.Visible;
                            crystalOptionDrawVis            = Visibility.Visible;
                            sceneVisibility                 = Visibility.Visible;

                            SetActiveSubsystem(subsystem);
                            break;

                        default:
                            break;
                    }

                    // Set the current subsystem
                    CurrentSubSystem = GetActiveSubsystem();

                    // Only set the CrystalOptionDrawerVisibility to visible if the drawer
                    // should be visible, otherwise switch to hiding it
                    if (!_optionDrawerVisible)
                    {
                        // Example: activating margin while _optionDrawerVisible is false leaves
                        // the drawer hidden, even though the margin case set it visible.
                        crystalOptionDrawVis = Visibility.Hidden;
                    }

                    // Finally, set the visibilities to what we've calculated above
                    AdministrationVisibility                            = administrationVisibility;
                    // Each assignment goes through its setter's equality guard, so only changed
                    // properties notify, in the order of these lines. A listener reacting to an
                    // early notification still sees the later properties holding their previous
                    // values.
                    AquisitionVisibility                                = aquisationVisibility;
                    MarginVisibility                                    = marginVisibility;
                    RestorationVisibility                               = restorationVisibility;
                    MillVisibility                                      = millVisibility;
                    PortalVisibility                                    = portalVisibility;
                    ConfigurationVisibility                             = configurationVisiblity;
                    CrystalOptionDrawerVisibility                       = crystalOptionDrawVis;
                    MainSceneVisibility                                 = sceneVisibility;
                    StackCollectVisibility                              = stackCollectVisibility;
                    StackDesignVisibility                               = stackDesignVisibility;
                    StackMillVisibility                                 = stackMillVisibility;
                    TreatmentVisibility                                 = treatmentVis;
                    ExportVisibility                                    = exportVis;
                    ThumbnailBarVisibility                              = thumbnailBarVis;
                    MainSceneHintMargin                                 = sceneHintMargin;

                    // DEV LOGGING: Steps in the Main menu
                    getStepMenuLogging();
                }
                catch (Exception ex)
                {
                    // Any exception inside the try block is swallowed. It is logged only when
                    // development logging is enabled, and assignments that already ran stay
                    // applied, so the visible state can be partly updated.
                    if (SiCLogger.IsDevelopmentLoggingEnabled)
                        SiCDebugHelper.ErrorWithSource("SiCMainWindow.MessageGUIActivateSubsystemLevel1()", "{0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// The method returns true once a window is cached. The explicit cast throws
        /// InvalidCastException if the application's main window is of another type, and the method
        /// returns false when MainWindow is null.
        /// </summary>
        private bool ValidateCommonMainWindow()
        {
            if (_commonMainWindow != null)
            {
                return true;
            }

            _commonMainWindow = (SiCCommonMainWindow)Application.Current.MainWindow;
            if (_commonMainWindow != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The method reads the selected node of the "StepMenus" context group. It counts visible
        /// items whose function name contains neither "Next" nor "Back", counts items flagged
        /// optional, and logs both figures for the active subsystem. Every exception is swallowed,
        /// so logging can never break the caller.
        /// </summary>
        public void getStepMenuLogging()
        {
            try
            {
                // The guard chain checks that the group exists and that its node, menu and items
                // are non-null and of the right type before the repeated direct lookups below.
                if (SiCContextManager.Instance.Groups.TryGetValue("StepMenus", out SiCContextGroupBase contextGroup) &&
                    contextGroup != null &&
                    contextGroup.SelectedNode is SiCStepMenuContextNode &&
                    ((SiCStepMenuContextNode)contextGroup.SelectedNode).CurrentStepMenu != null &&
                    ((SiCStepMenuContextNode)contextGroup.SelectedNode).CurrentStepMenu.Items != null)
                {
                    string step = SiCLogger.ProductState.ActiveSubSystem;
                    // Nothing is logged while the product state names no active subsystem.
                    if (step != "undefined")
                    {
                        // Example: 6 visible items, 2 of them Next and Back, give 4.
                        int mandatory_steps =
                            (SiCContextManager.Instance.Groups["StepMenus"].SelectedNode
                                as SiCStepMenuContextNode)
                                .CurrentStepMenu.Items
                            .Where(item => item.IsVisible)
                            .Where(item => !item.MenuItemFunction.ToString().Contains("Next"))
                            .Where(item => !item.MenuItemFunction.ToString().Contains("Back"))
                            .Count();
                        // Each item is cast to SiCStepMenuItemProxy<SiEMenuItemFunction>. Any item
                        // of another type throws InvalidCastException, the catch swallows it, and
                        // nothing is logged. Visibility is not checked in this count.
                        int optional_steps =
                            (SiCContextManager.Instance.Groups["StepMenus"].SelectedNode
                                as SiCStepMenuContextNode)
                                .CurrentStepMenu.Items
                            .Where(item => ((SiCStepMenuItemProxy<SiEMenuItemFunction>)item).IsOptional == true)
                            .Count();
                        // Example: 4 counted items with 1 optional gives 3, logged as the
                        // mandatory figure.
                        int mandatory_steps_completed = mandatory_steps - optional_steps;

                        // Each call writes two analytics entries under the same step name, one for
                        // each figure.
                        SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("case", "gui", "step_menu", new { step = step, status = mandatory_steps_completed, type = "mandatory_steps" });
                        SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("case", "gui", "step_menu", new { step = step, status = optional_steps, type = "optional_steps" });
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// The debug option drawer should only be visible in the main tabs 
        /// </summary>
        /// <param name="visible">True if visible, false if not (e.g. on pop-ups)</param>
        public void SetDebugOptionDrawVisible(bool visible)
        {
            // The flag becomes true only when visible is true and the active subsystem is one of
            // the listed tabs. Popups pass false, and SUB_UNDEFINED or any unlisted value also
            // yields false.
            switch (GetActiveSubsystem())
            {
                case VelleVan.Consts.ESubsystemMap.SUB_ADMINISTRATION:
                case VelleVan.Consts.ESubsystemMap.SUB_ACQUISITION:
                case VelleVan.Consts.ESubsystemMap.SUB_MARGIN:
                case VelleVan.Consts.ESubsystemMap.SUB_RESTORATION:
                case VelleVan.Consts.ESubsystemMap.SUB_MILL:
                case VelleVan.Consts.ESubsystemMap.SUB_PORTAL:
                case VelleVan.Consts.ESubsystemMap.SUB_CONFIGURATION:
                case VelleVan.Consts.ESubsystemMap.SUB_STACK_COLLECT:
                case VelleVan.Consts.ESubsystemMap.SUB_STACK_DESIGN:
                case VelleVan.Consts.ESubsystemMap.SUB_STACK_MILL:
                case VelleVan.Consts.ESubsystemMap.SUB_TREATMENT:
                case VelleVan.Consts.ESubsystemMap.SUB_EXPORT:
                    if (visible)
                    {
                        _optionDrawerVisible = true;
                        return;
                    }
                    break;
            }
            // This line is reached when visible is false or the active subsystem is not listed
            // above.
            _optionDrawerVisible = false;
        }

        /// <summary>
        /// Is the debug option drawer visible?
        /// </summary>
        /// <returns>true - visible, false - not visible</returns>
        public bool IsDebugOptionDrawVisible()
        {
            // The method reports the stored gate, which can differ from the drawer's current
            // Visibility until the next activation is processed.
            return _optionDrawerVisible;
        }

        /// <summary>
        /// Only the activation switch calls this, once per recognized case.
        /// </summary>
        private void SetActiveSubsystem(VelleVan.Consts.ESubsystemMap subsystem)
        {
            _activeSubsystem = subsystem;
        }

        /// <summary>
        /// The method returns the enum member equal to _activeSubsystem, in effect that field's
        /// value, and SUB_UNDEFINED if no member matches.
        /// </summary>
        internal VelleVan.Consts.ESubsystemMap GetActiveSubsystem()
        {
            foreach (VelleVan.Consts.ESubsystemMap subsystem in Enum.GetValues(typeof(VelleVan.Consts.ESubsystemMap)))
            {
                if (IsActiveSubsystem(subsystem))
                    return subsystem;
            }
            return VelleVan.Consts.ESubsystemMap.SUB_UNDEFINED;
        }

        /// <summary>
        /// The result is null when the active subsystem has no tab command, for example while it is
        /// still SUB_UNDEFINED.
        /// </summary>
        public SiCCommandBase GetActiveTabCommand()
        {
            return GetTabCommand(GetActiveSubsystem());
        }

        /// <summary>
        /// The method maps each tab subsystem to its static activate command on SiCWFM1Tabs; any
        /// other value yields null.
        /// </summary>
        private SiCCommandBase GetTabCommand(VelleVan.Consts.ESubsystemMap subsystem)
        {
            switch (subsystem)
            {
                case VelleVan.Consts.ESubsystemMap.SUB_ADMINISTRATION:
                    return SiCWFM1Tabs.AdministrationActivate;
                case VelleVan.Consts.ESubsystemMap.SUB_ACQUISITION:
                    return SiCWFM1Tabs.AcquisitionActivate;
                case VelleVan.Consts.ESubsystemMap.SUB_MARGIN:
                    return SiCWFM1Tabs.MarginActivate;
                case VelleVan.Consts.ESubsystemMap.SUB_RESTORATION:
                    return SiCWFM1Tabs.RestorationActivate;
                case VelleVan.Consts.ESubsystemMap.SUB_MILL:
                    return SiCWFM1Tabs.MillActivate;
                case VelleVan.Consts.ESubsystemMap.SUB_PORTAL:
                    return SiCWFM1Tabs.PortalActivate;
                case VelleVan.Consts.ESubsystemMap.SUB_CONFIGURATION:
                    return SiCWFM1Tabs.ConfigurationActivate;
                case VelleVan.Consts.ESubsystemMap.SUB_STACK_COLLECT:
                    return SiCWFM1Tabs.StackCollectActivate;
                case VelleVan.Consts.ESubsystemMap.SUB_STACK_DESIGN:
                    return SiCWFM1Tabs.StackDesignActivate;
                case VelleVan.Consts.ESubsystemMap.SUB_STACK_MILL:
                    return SiCWFM1Tabs.StackMillActivate;
                case VelleVan.Consts.ESubsystemMap.SUB_TREATMENT:
                    return SiCWFM1Tabs.TreatmentActivate;
                case VelleVan.Consts.ESubsystemMap.SUB_EXPORT:
                    return SiCWFM1Tabs.ExportActivate;
                default:
                    return null;
            }
        }

        /// <summary>
        /// This is a plain equality test against the stored active subsystem.
        /// </summary>
        internal bool IsActiveSubsystem(VelleVan.Consts.ESubsystemMap subsystem)
        {
            if (subsystem == _activeSubsystem)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Example: SUB_MARGIN is at index 2, so the result is SUB_ACQUISITION. Administration at
        /// index 0, or a value not in the list (index -1), gives SUB_UNDEFINED.
        /// </summary>
        private VelleVan.Consts.ESubsystemMap GetPreviousSubsystem(VelleVan.Consts.ESubsystemMap subsystem)
        {
            int index = SubsystemOrderList.IndexOf(subsystem);
            if (index > 0)
            {
                return SubsystemOrderList[index - 1];
            }
            return VelleVan.Consts.ESubsystemMap.SUB_UNDEFINED;
        }

        /// <summary>
        /// With 11 entries, maxIndex is 10. Example: SUB_STACK_MILL at index 8 gives SUB_TREATMENT.
        /// SUB_EXPORT at index 10, or a value not in the list, gives SUB_UNDEFINED.
        /// </summary>
        private VelleVan.Consts.ESubsystemMap GetNextSubsystem(VelleVan.Consts.ESubsystemMap subsystem)
        {
            int index = SubsystemOrderList.IndexOf(subsystem);
            int maxIndex = SubsystemOrderList.Count - 1;
            if (index >= 0 && index < maxIndex)   // Maximum number of tabs
            {
                return SubsystemOrderList[index + 1];
            }
            return VelleVan.Consts.ESubsystemMap.SUB_UNDEFINED;
        }

        /// <summary>
        /// Access to the singleton instance of the class.
        /// </summary>
        public static SiCSubsystemManager Instance => _instance;

        /// <summary>
        /// Handlers run synchronously on the thread that assigned the property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying the delegate to a local before the null check avoids invoking a null
            // delegate if the last subscriber unsubscribes between the check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, e);
        }

    }
}
