/*
 * Keeps one shared, bindable record of which subsystem panels of the WPF main window are shown,
 * and updates it from two kinds of level-1 workflow messages. Messages arrive through static
 * MessageDelegatesHandler events and are only enqueued; the real work runs in each
 * SiCCommandQueue's ProcessCommand handler, which is attached in the constructor. An
 * activate-subsystem message rebuilds every panel visibility from Hidden defaults, records the new
 * active subsystem, logs a phase change when it differs from the previous one, and logs step-menu
 * counts to analytics. An enable-window message updates the matching tab command's Enabled,
 * IsVisible and Tooltip, clears a pending requested subsystem for case reset, copy or open, and
 * shuts the application down on ExitApp. _activeSubsystem and _optionDrawerVisible are the shared
 * state: the drawer flag is read only while an activation is processed, so it must be set before
 * that activation message is handled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using VelleVan.Consts;
using VelleVan.Messages.Action;
using FenraNo.Base;
using FenraNo.ContextFx;
using SiCommonGUI.Commands;
using SiCommonGUI.Commands.WorkflowMessage;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Commands.WorkflowMessage.Level2;
using SiCommonGUI.Controls.StepMenu;
using FenraNo;
using FenraNo.Diagnostics;
using FenraNo.Position;
using FenraNo.StepMenu;
using SiCommonGUI.Diagnostics;
using SiCommonGUI.Managers;
using FenraNo.Base.Binding;
using VelleVan.Consts.PropNames;
using VelleVan;
using SiCommonGUI.MessageHandler;

namespace SiCommonGUI.Managers
{
  /// <summary>
  /// This class observes the start of a phase.
  /// </summary>
  public class SiCSubsystemManager : INotifyPropertyChanged
  {
    /// <summary>
    /// Created eagerly at type initialization, so the constructor subscribes this single instance
    /// to the static message events on first use of the type; it stays subscribed until
    /// UnregisterMessages is called.
    /// </summary>
    private static readonly SiCSubsystemManager _instance = new SiCSubsystemManager();

    /// <summary>
    /// Backing fields for the bindable properties below; every setter raises PropertyChanged only
    /// when the value actually differs, so reassigning an equal value in the activation handler
    /// sends no notification.
    /// </summary>
    private Visibility restorationSelectionVisibility;
    private Visibility mainSceneVisibility;
    private Visibility debugOptionDrawerVisibility;
    private Visibility administrationVisibility;
    private Visibility aquisitionVisibility;
    /// <summary>
    /// Stored as a bool, unlike most sibling fields, so bindings receive true or false rather than
    /// a Visibility value.
    /// </summary>
    private bool toothselectorVisibility;
    private Visibility marginVisibility;
    private Visibility restorationVisibility;
    private Visibility millVisibility;
    private Visibility portalVisibility;
    private Visibility configurationVisibility;
    private Visibility exportVisibility;
    private Visibility modelAnalysisVisibility;
    private Visibility treatmentVisibility;
    private Visibility stackCollectVisibility;
    private Visibility stackDesignVisibility;
    private Visibility stackMillVisibility;
    private Visibility crystalOptionDrawerVisibility;
    private bool dockBarRestorationModeVisibility;
    private Visibility thumbnailBarVisibility;
    private Thickness mainSceneHintMargin;

    /// <summary>
    /// Written by SetDebugOptionDrawVisible and read only inside the activation handler; changing
    /// it does not touch CrystalOptionDrawerVisibility until the next activate-subsystem message is
    /// processed.
    /// </summary>
    private bool _optionDrawerVisible;

    /// <summary>
    /// The activation handler never writes this property, so it keeps whatever an outside caller
    /// last set across subsystem switches; the same holds for DebugOptionDrawerVisibility,
    /// ToothselectorVisibility and DockBarRestorationModeVisibility.
    /// </summary>
    public Visibility RestorationSelectionVisibility
    {
      get { return restorationSelectionVisibility; }
      set
      {
        if (restorationSelectionVisibility != value)
        {
          restorationSelectionVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(RestorationSelectionVisibility)));
        }
      }
    }

    /// <summary>
    /// Public setter, but the activation handler overwrites it on every processed activation, so an
    /// outside value lasts only until the next one.
    /// </summary>
    public Visibility MainSceneVisibility
    {
      get { return mainSceneVisibility; }
      set
      {
        if (mainSceneVisibility != value)
        {
          mainSceneVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(MainSceneVisibility)));
        }
      }
    }

    public Visibility DebugOptionDrawerVisibility
    {
      get { return debugOptionDrawerVisibility; }
      set
      {
        if (debugOptionDrawerVisibility != value)
        {
          debugOptionDrawerVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(DebugOptionDrawerVisibility)));
        }
      }
    }

    /// <summary>
    /// The per-subsystem flags have private setters so that only the activation handler changes
    /// them; after each activation at most one of them is Visible, and for a subsystem without a
    /// switch case all stay Hidden.
    /// </summary>
    public Visibility AdministrationVisibility
    {
      get { return administrationVisibility; }
      private set
      {
        if (administrationVisibility != value)
        {
          administrationVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(AdministrationVisibility)));
        }
      }
    }

    public Visibility AquisitionVisibility
    {
      get { return aquisitionVisibility; }
      private set
      {
        if (aquisitionVisibility != value)
        {
          aquisitionVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(AquisitionVisibility)));
        }
      }
    }

    public bool ToothselectorVisibility
    {
      get { return toothselectorVisibility; }
      set
      {
        if (toothselectorVisibility != value)
        {
          toothselectorVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(ToothselectorVisibility)));
        }
      }
    }

    public Visibility MarginVisibility
    {
      get { return marginVisibility; }
      private set
      {
        if (marginVisibility != value)
        {
          marginVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(MarginVisibility)));
        }
      }
    }

    public Visibility RestorationVisibility
    {
      get { return restorationVisibility; }
      private set
      {
        if (restorationVisibility != value)
        {
          restorationVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(RestorationVisibility)));
        }
      }
    }

    public Visibility MillVisibility
    {
      get { return millVisibility; }
      private set
      {
        if (millVisibility != value)
        {
          millVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(MillVisibility)));
        }
      }
    }

    public Visibility PortalVisibility
    {
      get { return portalVisibility; }
      private set
      {
        if (portalVisibility != value)
        {
          portalVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(PortalVisibility)));
        }
      }
    }

    public Visibility ConfigurationVisibility
    {
      get { return configurationVisibility; }
      private set
      {
        if (configurationVisibility != value)
        {
          configurationVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(ConfigurationVisibility)));
        }
      }
    }

    public Visibility ExportVisibility
    {
      get { return exportVisibility; }
      private set
      {
        if (exportVisibility != value)
        {
          exportVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(ExportVisibility)));
        }
      }
    }

    public Visibility ModelAnalysisVisibility
    {
      get { return modelAnalysisVisibility; }
      private set
      {
        if (modelAnalysisVisibility != value)
        {
          modelAnalysisVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(ModelAnalysisVisibility)));
        }
      }
    }

    public Visibility TreatmentVisibility
    {
      get { return treatmentVisibility; }
      private set
      {
        if (treatmentVisibility != value)
        {
          treatmentVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(TreatmentVisibility)));
        }
      }
    }

    public Visibility StackCollectVisibility
    {
      get { return stackCollectVisibility; }
      private set
      {
        if (stackCollectVisibility != value)
        {
          stackCollectVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(StackCollectVisibility)));
        }
      }
    }

    public Visibility StackDesignVisibility
    {
      get { return stackDesignVisibility; }
      private set
      {
        if (stackDesignVisibility != value)
        {
          stackDesignVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(StackDesignVisibility)));
        }
      }
    }

    public Visibility StackMillVisibility
    {
      get { return stackMillVisibility; }
      private set
      {
        if (stackMillVisibility != value)
        {
          stackMillVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(StackMillVisibility)));
        }
      }
    }

    /// <summary>
    /// Overwritten on each activation and forced to Hidden there whenever _optionDrawerVisible is
    /// false, regardless of the subsystem.
    /// </summary>
    public Visibility CrystalOptionDrawerVisibility
    {
      get { return crystalOptionDrawerVisibility; }
      set
      {
        if (crystalOptionDrawerVisibility != value)
        {
          crystalOptionDrawerVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(CrystalOptionDrawerVisibility)));
        }
      }
    }

    public bool DockBarRestorationModeVisibility
    {
      get { return dockBarRestorationModeVisibility; }
      set
      {
        if (dockBarRestorationModeVisibility != value)
        {
          dockBarRestorationModeVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(DockBarRestorationModeVisibility)));
        }
      }
    }

    /// <summary>
    /// Becomes Visible only in Acquisition, and only under the device and product test in the
    /// activation handler.
    /// </summary>
    public Visibility ThumbnailBarVisibility
    {
      get { return thumbnailBarVisibility; }
      private set
      {
        if (thumbnailBarVisibility != value)
        {
          thumbnailBarVisibility = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(ThumbnailBarVisibility)));
        }
      }
    }

    /// <summary>
    /// Reset to (0, -50, 0, 0) on every activation; only Acquisition without a thumbnail bar moves
    /// it to (370, 20, 0, 0). Thickness order is left, top, right, bottom.
    /// </summary>
    public Thickness MainSceneHintMargin
    {
      get { return mainSceneHintMargin; }
      private set
      {
        if (mainSceneHintMargin != value)
        {
          mainSceneHintMargin = value;
          InvokePropertyChanged(new PropertyChangedEventArgs(nameof(MainSceneHintMargin)));
        }
      }
    }

    /// <summary>
    /// Read by LogPhaseChangeMethod (true logs "bottombar", false logs "topbar") and reset to false
    /// by every SetActiveSubsystem call, so a caller must set it before the activation message is
    /// processed.
    /// </summary>
    public bool SubSystemChangeByStepMenu { get; set; }

    public static SiCSubsystemManager Instance
    {
      get { return _instance; }
    }

    /// <summary>
    /// Source of truth for the active subsystem. It starts as Undefined, so the first activation
    /// never logs a phase change.
    /// </summary>
    private ESubsystemMap _activeSubsystem = ESubsystemMap.Undefined;
    /// <summary>
    /// Defines the order used by GetPreviousSubsystem and GetNextSubsystem. Configuration is not in
    /// the list, so both return Undefined when asked from Configuration.
    /// </summary>
    private readonly List<ESubsystemMap> SubsystemOrderList = new List<ESubsystemMap>()
    {
      ESubsystemMap.Administration,
      ESubsystemMap.Acquisition,
      ESubsystemMap.Margin,
      ESubsystemMap.Restoration,
      ESubsystemMap.Mill,
      ESubsystemMap.Portal,
      ESubsystemMap.StackCollect,
      ESubsystemMap.StackDesign,
      ESubsystemMap.StackMill,
      ESubsystemMap.ModelAnalysis,
      ESubsystemMap.Treatment,
      ESubsystemMap.Export
    };

    /// <summary>
    /// Arriving messages are only enqueued here; handling happens in the ProcessCommand handlers
    /// attached in the constructor.
    /// </summary>
    private readonly SiCCommandQueue<SWorkflowMessageMapLevel1Data> messageQueueGUIEnableWindowLevel1;
    private readonly SiCCommandQueue<SiSActivateSubsystemLevel1Data> MessageQueueGuiActivateSubsystemLevel1;

    /// <summary>
    /// Property name raised for CurrentSubSystem, so listeners must compare against this constant
    /// rather than nameof.
    /// </summary>
    public const string PropCurrentSubSystem = "CurrentSubSystem";

    /// <summary>
    /// Mirrors _activeSubsystem after each processed activation and stays Undefined until the first
    /// one.
    /// </summary>
    private ESubsystemMap _currentSubSystem = ESubsystemMap.Undefined;
    /// <summary>
    /// Resolved lazily and cached by ValidateCommonMainWindow.
    /// </summary>
    private SiCCommonMainWindow _commonMainWindow;

    public ESubsystemMap CurrentSubSystem
    {
      get { return _currentSubSystem; }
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
    /// The queues and their handlers are set up before RegisterMessages, so a message arriving
    /// right after subscription already finds a queue that processes it.
    /// </summary>
    private SiCSubsystemManager()
    {
      this.messageQueueGUIEnableWindowLevel1 = new SiCCommandQueue<SWorkflowMessageMapLevel1Data>();
      this.messageQueueGUIEnableWindowLevel1.ProcessCommand += this.OnMessageQueueGUIEnableWindowLevel1_ProcessCommand;

      this.MessageQueueGuiActivateSubsystemLevel1 = new SiCCommandQueue<SiSActivateSubsystemLevel1Data>();
      this.MessageQueueGuiActivateSubsystemLevel1.ProcessCommand += this.OnMessageQueueGUIActivateSubsystemLevel1_ProcessCommand;

      RegisterMessages();
    }

    /// <summary>
    /// The static events hold a reference to this instance, which keeps it reachable and receiving
    /// messages until UnregisterMessages.
    /// </summary>
    private void RegisterMessages()
    {      
      MessageDelegatesHandler.ActivateSubsystemLevel1Arrived += this.MessageDelegatesHandler_ActivateSubsystemLevel1Arrived;
      MessageDelegatesHandler.EnableWindowLevel1Arrived += this.MessageDelegatesHandler_EnableWindowLevel1Arrived;
    }

    private void MessageDelegatesHandler_EnableWindowLevel1Arrived(object sender, WorkflowMessageMapLevel1DataEventArgs e)
    {
      this.OnMessageGuiEnableWindowLevel1Arrived(e.Data);
    }

    private void MessageDelegatesHandler_ActivateSubsystemLevel1Arrived(object sender, SubsystemMapEventArgs e)
    {
      this.OnMessageGuiActivateSubsystemLevel1Arrived(e.Data);
    }

    /// <summary>
    /// After this call no further messages reach either queue; RegisterMessages is private and
    /// called only from the constructor, so the instance cannot subscribe again.
    /// </summary>
    public void UnregisterMessages()
    {      
      MessageDelegatesHandler.ActivateSubsystemLevel1Arrived -= this.MessageDelegatesHandler_ActivateSubsystemLevel1Arrived;
      MessageDelegatesHandler.EnableWindowLevel1Arrived -= this.MessageDelegatesHandler_EnableWindowLevel1Arrived;
    }

    private void OnMessageGuiEnableWindowLevel1Arrived(SWorkflowMessageMapLevel1Data data)
    {
      this.messageQueueGUIEnableWindowLevel1.Enqueue(data);
    }

    /// <summary>
    /// Applies an enable-window message to the tab command registered for its level-1 element. When
    /// no command is found, the command updates are skipped, but the ExitApp check below still
    /// runs.
    /// </summary>
    private void OnMessageQueueGUIEnableWindowLevel1_ProcessCommand(object sender, SiCHandledEventArgs<SWorkflowMessageMapLevel1Data> args)
    {
      var data = args.Data;
      EWorkflowMessageMapLevel1 level1 = data.eElement;

      var command = SiCWFMLevel<SiCAPIMessageWorkflowActionLevel1, SiCWFM1Tabs>.Get(new SiCAPIMessageWorkflowActionLevel1(level1));
      if (command != null)
      {
        // Enabled is always overwritten, while IsVisible and Tooltip change only when the message
        // carries them: a null isVisible or an Undefined tooltip keeps the command's current
        // value.
        command.Enabled = data.bEnableWindow;

        if (data.isVisible.HasValue)
        {
          command.IsVisible = data.isVisible.Value;
        }

        if (data.eTooltip != SiEDisabledToolTip.Undefined)
        {
          command.Tooltip = data.eTooltip;
        }

        // Only when one of these case-level commands is being enabled is a pending
        // RequestedSubsystem cleared; a disabling message leaves it as it is.
        if (level1 == EWorkflowMessageMapLevel1.ResetCaseSilent || level1 == EWorkflowMessageMapLevel1.ResetCase || level1 == EWorkflowMessageMapLevel1.CopyCase || level1 == EWorkflowMessageMapLevel1.OpenCase || level1 == EWorkflowMessageMapLevel1.DemoOpenCase)
        {
          if (data.bEnableWindow && (SiCWFLevel1States.Instance.RequestedSubsystem != ESubsystemMap.Undefined))
          {
            SiCWFLevel1States.Instance.RequestedSubsystem = ESubsystemMap.Undefined;
          }
        }

      }
      // ExitApp is acted on only when its enable flag is true. ShutDownAllowed is set on the main
      // window before Shutdown is requested; if no main window can be resolved, Shutdown is still
      // requested.
      if (level1 == EWorkflowMessageMapLevel1.ExitApp && data.bEnableWindow)
      {
        if (this.ValidateCommonMainWindow())
        {
          _commonMainWindow.ShutDownAllowed = true;
        }

        // Without a running WPF Application (Application.Current is null) no shutdown is
        // requested.
        if (Application.Current != null)
        {
          Application.Current.Shutdown();
        }
      }
    }

    private void OnMessageGuiActivateSubsystemLevel1Arrived(SiSActivateSubsystemLevel1Data data)
    {
      this.MessageQueueGuiActivateSubsystemLevel1.Enqueue(data);
    }

    /// <summary>
    /// Rebuilds every subsystem visibility for the requested subsystem. All values are computed in
    /// locals first and assigned to the properties together at the end, so observers never see a
    /// half-updated mix of old and new panels.
    /// </summary>
    private void OnMessageQueueGUIActivateSubsystemLevel1_ProcessCommand(object sender, SiCHandledEventArgs<SiSActivateSubsystemLevel1Data> args)
    {
      ESubsystemMap subsystem = args.Data.m_eActiveSubsystem;

      // The whole update, including SetActiveSubsystem and logging, is skipped when no activate
      // command is registered for this subsystem.
      var command = SiCWFMLevel<SiCAPIMessageGUIActivateSubsystemLevel1, SiCWFM1ActivateSubsystem>.Get(new SiCAPIMessageGUIActivateSubsystemLevel1(subsystem, false));

      if (command != null)
      {
        // Every panel starts Hidden, so a subsystem that has no case in the switch below ends up
        // with all panels hidden.
        Visibility administrationVisibility = Visibility.Hidden;
        Visibility aquisitionVisibility = Visibility.Hidden;
        Visibility marginVisibility = Visibility.Hidden;
        Visibility restorationVisibility = Visibility.Hidden;
        Visibility millVisibility = Visibility.Hidden;
        Visibility portalVisibility = Visibility.Hidden;
        Visibility configurationVisibility = Visibility.Hidden;
        Visibility exportVisibility = Visibility.Hidden;
        Visibility modelAnalysisVisibility = Visibility.Hidden;
        Visibility treatmentVisibility = Visibility.Hidden;
        Visibility stackCollectVisibility = Visibility.Hidden;
        Visibility stackDesignVisibility = Visibility.Hidden;
        Visibility stackMillVisibility = Visibility.Hidden;
        Visibility mainSceneVisibility = Visibility.Hidden;
        Visibility crystalOptionDrawerVisibility = Visibility.Hidden;
        Visibility thumbnailBarVisibility = Visibility.Hidden;
        Thickness mainSceneHintMargin = new Thickness(0, -50, 0, 0); 

        try
        {
          ESubsystemMap activeSubsystem = this.GetActiveSubsystem();

          // A subsystem without a case here, such as Undefined, leaves _activeSubsystem unchanged,
          // so CurrentSubSystem keeps the previous value while all panels are hidden.
          switch (subsystem)
          {
            // Administration shows the option drawer but not the main scene.
            case ESubsystemMap.Administration:
              administrationVisibility = Visibility.Visible;
              crystalOptionDrawerVisibility = Visibility.Visible;

              this.SetActiveSubsystem(subsystem);
              break;

            case ESubsystemMap.Acquisition:
              aquisitionVisibility = Visibility.Visible;
              mainSceneVisibility = Visibility.Visible;
              crystalOptionDrawerVisibility = Visibility.Visible;

              // The thumbnail bar is shown when an acquire device is chosen, or when the product
              // is none of the three listed scanners. Example: product scanner_LP with device
              // undefined gives a hidden bar and hint margin (370, 20, 0, 0).
              if (SiCAcquireDeviceModel.Instance.AcquireDevice != EGUIAcquireDevice.undefined || (SiCApplicationInformationManager.Instance.ProductInfo.eProduct != EProduct.scanner_CP && SiCApplicationInformationManager.Instance.ProductInfo.eProduct != EProduct.scanner_LP && SiCApplicationInformationManager.Instance.ProductInfo.eProduct != EProduct.scanner_ORBIS))
              {
                thumbnailBarVisibility = Visibility.Visible;
              }
              else
              {
                mainSceneHintMargin = new Thickness(370, 20, 0, 0);
              }

              this.SetActiveSubsystem(subsystem);
              break;

            case ESubsystemMap.Margin:
              marginVisibility = Visibility.Visible;
              mainSceneVisibility = Visibility.Visible;
              crystalOptionDrawerVisibility = Visibility.Visible;

              this.SetActiveSubsystem(subsystem);
              break;

            case ESubsystemMap.ModelAnalysis:
              modelAnalysisVisibility = Visibility.Visible;
              mainSceneVisibility = Visibility.Visible;
              crystalOptionDrawerVisibility = Visibility.Visible;

              this.SetActiveSubsystem(subsystem);
              break;

            case ESubsystemMap.Treatment:
              treatmentVisibility = Visibility.Visible;
              mainSceneVisibility = Visibility.Visible;
              crystalOptionDrawerVisibility = Visibility.Visible;

              this.SetActiveSubsystem(subsystem);
              break;

            case ESubsystemMap.Export:
              exportVisibility = Visibility.Visible;
              mainSceneVisibility = Visibility.Visible;
              crystalOptionDrawerVisibility = Visibility.Visible;

              this.SetActiveSubsystem(subsystem);
              break;

            case ESubsystemMap.Restoration:
              restorationVisibility = Visibility.Visible;
              mainSceneVisibility = Visibility.Visible;
              crystalOptionDrawerVisibility = Visibility.Visible;

              this.SetActiveSubsystem(subsystem);
              break;

            case ESubsystemMap.Mill:
              millVisibility = Visibility.Visible;
              mainSceneVisibility = Visibility.Visible;
              crystalOptionDrawerVisibility = Visibility.Visible;

              this.SetActiveSubsystem(subsystem);
              break;

            case ESubsystemMap.Portal:
              portalVisibility = Visibility.Visible;
              mainSceneVisibility = Visibility.Visible;
              crystalOptionDrawerVisibility = Visibility.Visible;

              this.SetActiveSubsystem(subsystem);
              break;

            // Configuration is the only case that shows neither the main scene nor the option
            // drawer.
            case ESubsystemMap.Configuration:
              configurationVisibility = Visibility.Visible;

              this.SetActiveSubsystem(subsystem);
              break;

            case ESubsystemMap.StackCollect:
              stackCollectVisibility = Visibility.Visible;
              crystalOptionDrawerVisibility = Visibility.Visible;
              mainSceneVisibility = Visibility.Visible;

              this.SetActiveSubsystem(subsystem);
              break;

            case ESubsystemMap.StackDesign:
              stackDesignVisibility = Visibility.Visible;
              crystalOptionDrawerVisibility = Visibility.Visible;
              mainSceneVisibility = Visibility.Visible;
              
              this.SetActiveSubsystem(subsystem);
              break;

            case ESubsystemMap.StackMill:
              stackMillVisibility = Visibility.Visible;
              crystalOptionDrawerVisibility = Visibility.Visible;
              mainSceneVisibility = Visibility.Visible;

              this.SetActiveSubsystem(subsystem);
              break;
          }

          // Set after the switch so that it reflects the subsystem just recorded; it raises
          // PropertyChanged only if it actually changed.
          this.CurrentSubSystem = this.GetActiveSubsystem();

          // The drawer flag overrides the per-case choice: with the flag false, the drawer stays
          // hidden in every subsystem.
          if (!this._optionDrawerVisible)
          {
            crystalOptionDrawerVisibility = Visibility.Hidden;
          }

          // Assignments run in this order, so PropertyChanged notifications arrive in this order,
          // and only for values that changed.
          AdministrationVisibility = administrationVisibility;
          AquisitionVisibility = aquisitionVisibility;
          MarginVisibility = marginVisibility;
          RestorationVisibility = restorationVisibility;
          MillVisibility = millVisibility;
          PortalVisibility = portalVisibility;
          ConfigurationVisibility = configurationVisibility;
          CrystalOptionDrawerVisibility = crystalOptionDrawerVisibility;
          MainSceneVisibility = mainSceneVisibility;
          StackCollectVisibility = stackCollectVisibility;
          StackDesignVisibility = stackDesignVisibility;
          StackMillVisibility = stackMillVisibility;
          ModelAnalysisVisibility = modelAnalysisVisibility;
          TreatmentVisibility = treatmentVisibility;
          ExportVisibility = exportVisibility;
          ThumbnailBarVisibility = thumbnailBarVisibility;
          MainSceneHintMargin = mainSceneHintMargin;
          // Runs after the visibilities are applied and reads the phase from
          // SiCLogger.ProductState rather than from this class.
          getStepMenuLogging();
        }
        catch (Exception ex)
        {
          // Exceptions are reported only when development logging is enabled; otherwise they are
          // dropped and the handler returns normally.
          if (SiCLogger.IsDevelopmentLoggingEnabled)
          {
            SiCDebugHelper.ErrorWithSource(SiCCallSiteInfo.Create(), (object)$"SiCMainWindow.MessageGUIActivateSubsystemLevel1()", "{0}", ex.Message);
          }
        }
      }
    }

    /// <summary>
    /// Caches Application.Current.MainWindow on first success and returns false while no main
    /// window exists, so a later call retries. The cast throws if the main window is not a
    /// SiCCommonMainWindow.
    /// </summary>
    private bool ValidateCommonMainWindow()
    {
      if (_commonMainWindow != null)
      {
        return true;
      }

      _commonMainWindow = (SiCCommonMainWindow)Application.Current?.MainWindow;

      if (_commonMainWindow != null)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Logs mandatory and optional step counts for the step menu currently selected in the
    /// "StepMenus" context group. The total counts visible items whose MenuItemFunction name
    /// contains neither "Next" nor "Back", and mandatory is the total minus every item flagged
    /// IsOptional. Example: 8 visible items, 2 of them Next/Back, give a total of 6; with 2
    /// optional items, mandatory is 4.
    /// </summary>
    public void getStepMenuLogging()
    {
      try
      {
        //count total, mandatory and optional steps in every phase
        if (SiCContextManager.Instance.Groups.TryGetValue("StepMenus", out SiCContextGroupBase group) && group != null)
        {
          if (group.SelectedNode is SiCStepMenuContextNode menu && menu.CurrentStepMenu != null && menu.CurrentStepMenu.Items != null)
          {
            string phase = SiCLogger.ProductState.ActiveSubSystem;
            // Nothing is logged while the logger reports the phase as "undefined".
            if (phase != "undefined")
            {
              int total_steps = (SiCContextManager.Instance.Groups["StepMenus"].SelectedNode as SiCStepMenuContextNode).CurrentStepMenu.Items.Where(item => item.IsVisible).Where(item => !item.MenuItemFunction.ToString().Contains("Next")).Where(item => !item.MenuItemFunction.ToString().Contains("Back")).Count();
              // Optional items are counted without the visibility and Next/Back filters applied to
              // the total.
              int optional_steps = (SiCContextManager.Instance.Groups["StepMenus"].SelectedNode as SiCStepMenuContextNode).CurrentStepMenu.Items.Where(item => item.IsOptional).Count();
              int mandatory_steps = total_steps - optional_steps;

              // Two events with the same name are sent, told apart only by their type field.
              SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("case", "gui", "step_menu", new
              {
                phase,
                steps = mandatory_steps,
                type = "mandatory_steps"
              });
              SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("case", "gui", "step_menu", new
              {
                phase,
                steps = optional_steps,
                type = "optional_steps"
              });
            }
          }
        }

      }
      catch (Exception e)
      {

      }
    }

    /// <summary>
    /// Accepts visible only when the active subsystem lies in the two inclusive ranges, which
    /// depend on the numeric order of ESubsystemMap members; every other case stores false. The
    /// result affects the drawer only at the next processed activation.
    /// </summary>
    public void SetDebugOptionDrawVisible(bool visible) 
    {
      // Sets option drawer visibility for subsystems specified
      ESubsystemMap subSystemMap = this.GetActiveSubsystem();

      if ((subSystemMap >= ESubsystemMap.Administration && subSystemMap <= ESubsystemMap.Configuration) ||
          (subSystemMap >= ESubsystemMap.Export && subSystemMap <= ESubsystemMap.ModelAnalysis))
      {
        if (visible)
        {
          _optionDrawerVisible = true;
          return;
        }
      }

      _optionDrawerVisible = false;
    }

    /// <summary>
    /// The anonymous object's member names (oldSubSystem, _activeSubsystem,
    /// SubSystemChangeByStepMenu) become the field names of the analytics payload; the new
    /// subsystem is whatever _activeSubsystem holds when this is called.
    /// </summary>
    public void LogPhaseChangeMethod(ESubsystemMap oldSubSystem)
    {
      SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "gui", "phase_change", new
      {  oldSubSystem, 
          _activeSubsystem, 
          SubSystemChangeByStepMenu = ( SubSystemChangeByStepMenu ? "bottombar" :"topbar" )                   
      });
    }

    /// <summary>
    /// Returns the stored flag, not the current CrystalOptionDrawerVisibility value.
    /// </summary>
    public bool IsDebugOptionDrawVisible()
    {
      return _optionDrawerVisible;
    }

    /// <summary>
    /// A phase change is logged only when moving from a defined subsystem to a different one.
    /// Example: Undefined to Acquisition logs nothing, Acquisition to Margin logs with old value
    /// Acquisition, and Margin to Margin logs nothing. The step-menu flag is cleared on every call.
    /// </summary>
    private void SetActiveSubsystem(ESubsystemMap subsystem)
    {
      ESubsystemMap oldSubSystem = _activeSubsystem;

      _activeSubsystem = subsystem;

      if (oldSubSystem != ESubsystemMap.Undefined && oldSubSystem != subsystem)
      {
        LogPhaseChangeMethod(oldSubSystem);
      }

      SubSystemChangeByStepMenu = false;
    }

    /// <summary>
    /// Scanning all enum values returns _activeSubsystem when it equals a declared ESubsystemMap
    /// value, and Undefined otherwise.
    /// </summary>
    internal ESubsystemMap GetActiveSubsystem()
    {
      foreach (ESubsystemMap subsystemMap in Enum.GetValues(typeof(ESubsystemMap)))
      {
        if (this.IsActiveSubsystem(subsystemMap))
        {
          return subsystemMap;
        }
      }

      return ESubsystemMap.Undefined;
    }

    /// <summary>
    /// Returns null while no subsystem is active or when the active subsystem has no tab command.
    /// </summary>
    public SiCCommandBase GetActiveTabCommand()
    {
      ESubsystemMap activeSubsystem = GetActiveSubsystem();
      return this.GetTabCommand(activeSubsystem);
    }

    /// <summary>
    /// Maps each subsystem to its static activate command; Undefined and any value without a case
    /// return null.
    /// </summary>
    private SiCCommandBase GetTabCommand(ESubsystemMap subsystem)
    {
      switch (subsystem)
      {
        case ESubsystemMap.Administration: return SiCWFM1Tabs.AdministrationActivate;
        case ESubsystemMap.Acquisition: return SiCWFM1Tabs.AcquisitionActivate;
        case ESubsystemMap.Margin: return SiCWFM1Tabs.MarginActivate;
        case ESubsystemMap.Restoration: return SiCWFM1Tabs.RestorationActivate;
        case ESubsystemMap.Mill: return SiCWFM1Tabs.MillActivate;
        case ESubsystemMap.Portal: return SiCWFM1Tabs.PortalActivate;
        case ESubsystemMap.Configuration: return SiCWFM1Tabs.ConfigurationActivate;
        case ESubsystemMap.StackCollect: return SiCWFM1Tabs.StackCollectActivate;
        case ESubsystemMap.StackDesign: return SiCWFM1Tabs.StackDesignActivate;
        case ESubsystemMap.StackMill: return SiCWFM1Tabs.StackMillActivate;
        case ESubsystemMap.ModelAnalysis: return SiCWFM1Tabs.ModelAnalysisActivate;
        case ESubsystemMap.Treatment: return SiCWFM1Tabs.TreatmentActivate;
        case ESubsystemMap.Export: return SiCWFM1Tabs.ExportActivate;
      }

      return null;

    }

    internal bool IsActiveSubsystem(ESubsystemMap subsystem)
    {
      if (subsystem == _activeSubsystem)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Steps one back in SubsystemOrderList. Example: Margin gives Acquisition; Administration
    /// (index 0) or an unlisted subsystem (index -1) gives Undefined.
    /// </summary>
    private ESubsystemMap GetPreviousSubsystem(ESubsystemMap subsystem)
    {
      int index = this.SubsystemOrderList.IndexOf(subsystem);
      if (index > 0)
      {
        return this.SubsystemOrderList[index - 1];
      }

      return ESubsystemMap.Undefined;
    }

    /// <summary>
    /// Steps one forward in SubsystemOrderList. Example: Acquisition gives Margin; Export (last) or
    /// an unlisted subsystem such as Configuration gives Undefined.
    /// </summary>
    private ESubsystemMap GetNextSubsystem(ESubsystemMap subsystem)
    {
      int index = this.SubsystemOrderList.IndexOf(subsystem);
      int lastIndex = this.SubsystemOrderList.Count - 1;
      if (index >= 0 && index < lastIndex)
      {
        return this.SubsystemOrderList[index + 1];
      }

      return ESubsystemMap.Undefined;
    }

    #region INotifyPropertyChanged

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Copies the delegate to a local before the null check, so a handler removed between the check
    /// and the call cannot cause a null invocation. Handlers run synchronously on the calling
    /// thread.
    /// </summary>
    private void InvokePropertyChanged(PropertyChangedEventArgs e)
    {
      PropertyChangedEventHandler changed = PropertyChanged;
      if (changed != null)
      {
        changed(this, e);
      }
    }

    #endregion INotifyPropertyChanged
  }
}
