/*
 * Receives user notifications from the API layer through a registered callback and delivers them
 * on the GUI dispatcher to notification helpers and to subscribers of ShowUserNotification.
 * ACTION_ACQ notifications take the sync path: the event is raised, the calling thread then waits
 * for confirmation, and afterwards the result is set to OK and the before-switch callbacks, the
 * subsystem switch and the after-switch callback run. All other actions take the async path.
 * There, a posted notification that is not of type NOTIFICATION has its event args saved by call
 * GUID, so that a later confirmation with the same GUID can find them, wait on them and remove
 * them. Helpers are held through weak references. Both collections are cleared when the visible
 * subsystem becomes none, unless the previous subsystem was stack milling.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace SiCommonGUI.Managers
{
  public class SiCUserNotificationManager
  {
    /// <summary>
    /// Captured from the thread that constructs the singleton; CheckAccess against it decides
    /// whether a call already runs on the GUI thread, while off-thread work is marshalled through
    /// Application.Current.Dispatcher.
    /// </summary>
    public Dispatcher Dispatcher { get; private set; }

    /// <summary>
    /// Saved args of posted async notifications, keyed case-insensitively by call GUID; the async
    /// path adds and removes entries only inside dispatcher Invoke calls.
    /// </summary>
    private Dictionary<string, SiCShowUserNotificationEventArgs> _notificationAsyncEventArgsDict;
    private static SiCUserNotificationManager _instance = null;
    /// <summary>
    /// Weak references, so being registered here does not keep a helper alive; dead entries are
    /// pruned in AddNotificationHelper and in RaiseEvent.
    /// </summary>
    private List<WeakReference> _notificationHelpers = new List<WeakReference>();

    // during stack milling, untargeted error notifications are redirected to "ConfigMillingError"
    private string _configMillingError = "ConfigMillingError";

    private SiCUserNotificationManager()
    {
      // Dispatcher.CurrentDispatcher returns the dispatcher of the calling thread, so the first
      // access to Instance fixes which thread counts as the GUI thread.
      Dispatcher = Dispatcher.CurrentDispatcher;
      _notificationAsyncEventArgsDict = new Dictionary<string, SiCShowUserNotificationEventArgs>(StringComparer.OrdinalIgnoreCase);
      // The subscription lets a subsystem change reset the helper list and the saved async args.
      SiCommonGUI.Commands.WorkflowMessage.Level1.SiCWFLevel1States.Instance.VisibleSubsystemChanged += Instance_VisibleSubsystemChanged;
    }

    public static SiCUserNotificationManager Instance
    {
      get
      {
        InitInstance();
        return _instance;
      }
    }

    /// <summary>
    /// Only the first call constructs the manager and registers the callback, so later calls and
    /// Instance reads do not register again.
    /// </summary>
    internal static void InitInstance()
    {
      if (_instance == null)
      {
        _instance = new SiCUserNotificationManager();
        _instance.Register();
      }
    }

    public delegate void ShowUserNotificationEventHandler(object sender, SiCShowUserNotificationEventArgs args);

    [Category("Notification"), Description("Show User Notification")]
    public event ShowUserNotificationEventHandler ShowUserNotification;

    protected void Register()
    {
      // Hooks OnShowUserNotification into the API callback, so every incoming notification reaches
      // this manager.
      SiCAPIUserInterfaceManager.Instance.RegisterDelegate(new SiCAPIShowUserNotificationCallback.Delegate(OnShowUserNotification));
    }

    public void Unregister()
    {
      SiCAPIUserInterfaceManager.Instance.UnregisterDelegate(new SiCAPIShowUserNotificationCallback.Delegate(OnShowUserNotification));
    }

    /// <summary>
    /// ACTION_ACQ goes to the sync handler and every other action goes to the async handler; each
    /// handler re-checks the action and returns early if the action is not its own.
    /// </summary>
    protected void OnShowUserNotification(VelleVan.Consts.SiSUserNotificationData data)
    {
      if (data.eAction == Consts.EUserNotificationAction.ACTION_ACQ)
      {
        OnShowUserNotificationSync(data);
      }
      else
      {
        OnShowUserNotificationAsync(data);
      }
    }

    protected void OnShowUserNotificationSync(VelleVan.Consts.SiSUserNotificationData data)
    {
      if (data.eAction != Consts.EUserNotificationAction.ACTION_ACQ)
        return;

      SiCShowUserNotificationEventArgs args = new SiCShowUserNotificationEventArgs(data);
      // On the GUI thread the event is raised and the completion step follows at once, with no
      // confirmation wait.
      if (Dispatcher.CheckAccess()) // GUI Thread
      {
        // Marks the args as raised from the GUI thread itself.
        args.GuiThreadContext = true;
        RaiseEvent(args);
        // The result must be OK before EvalAndSwitchSubSystem runs, because that method refuses to
        // switch for any other result except the raw value 32000.
        args.Data.eResult = data.eResult = Consts.EUserNotificationResult.RESULT_OK;
        // The before-switch callbacks are skipped when SILENT is set; a null list and null entries
        // are tolerated.
        if ((data.eFlags & Consts.EUserNotificationFlags.SILENT) != Consts.EUserNotificationFlags.SILENT)
        {
          if (args.BeforeSubSystemSwitchDelegateList != null)
          {
            foreach (SiCShowUserNotificationEventArgs.CallBeforeSubSystemSwitchDelegate cb in args.BeforeSubSystemSwitchDelegateList)
            {
              if (cb != null)
              {
                cb(data);
              }
            }
          }
        }
        // EvalAndSwitchSubSystem is evaluated first, so the tab switch happens even when QUIET is
        // set; QUIET only suppresses the after-switch callback, which also runs only if a tab was
        // actually activated.
        if (EvalAndSwitchSubSystem(data) && (data.eFlags & Consts.EUserNotificationFlags.QUIET) != Consts.EUserNotificationFlags.QUIET)
        {
          if (args.CallAfterSubSystemSwitch != null)
          {
            args.CallAfterSubSystemSwitch(data);
          }
        }
      }
      else
      {
        // Invoke is synchronous, so the helpers and subscribers have run and could fill the
        // callback lists before the wait starts.
        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
        {
          RaiseEvent(args);
        }));
        // Runs on the calling thread between the two Invoke calls, so the completion step starts
        // only after WaitForConfirmation returns.
        args.WaitForConfirmation();

        // The completion is marshalled back because the switch executes commands against the main
        // window.
        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
        {
          args.Data.eResult = data.eResult = Consts.EUserNotificationResult.RESULT_OK;
          if ((data.eFlags & Consts.EUserNotificationFlags.SILENT) != Consts.EUserNotificationFlags.SILENT)
          {
            if (args.BeforeSubSystemSwitchDelegateList != null)
            {
              foreach (SiCShowUserNotificationEventArgs.CallBeforeSubSystemSwitchDelegate cb in args.BeforeSubSystemSwitchDelegateList)
              {
                if (cb != null)
                {
                  cb(data);
                }
              }
            }
          }
          if (EvalAndSwitchSubSystem(data) && (data.eFlags & Consts.EUserNotificationFlags.QUIET) != Consts.EUserNotificationFlags.QUIET)
          {
            if (args.CallAfterSubSystemSwitch != null)
            {
              args.CallAfterSubSystemSwitch(data);
            }
          }
        }));
      }
    }

    /// <summary>
    /// Dead entries are pruned first, then the helper is appended; the list is not checked for the
    /// helper, so a helper added twice is held, and notified, twice.
    /// </summary>
    internal void AddNotificationHelper(SiCUserNotificationHelper helper)
    {
      // Locked because RaiseEvent also reads and modifies the list.
      lock (_notificationHelpers)
      {
        // defensive, cleanup list of obsolete WeakReferences
        for (int i = _notificationHelpers.Count - 1; i >= 0; --i)
        {
          if (_notificationHelpers[i].Target == null)
          {
            _notificationHelpers.RemoveAt(i);
          }
        }

        _notificationHelpers.Add(new WeakReference(helper));
      }
    }

    /// <summary>
    /// Under the lock it resolves the target id, makes sure some live helper matches that id and
    /// the target area (creating one through GetInstanceById if none does), and snapshots every
    /// live helper while pruning dead ones. Outside the lock each snapshotted helper is called, not
    /// only the matching one, and then the public event is raised.
    /// </summary>
    private void RaiseEvent(SiCShowUserNotificationEventArgs args)
    {
      // The snapshot lets helper callbacks run without holding the lock.
      List<SiCUserNotificationHelper> helperList = new List<SiCUserNotificationHelper>();
      lock (_notificationHelpers)
      {
        string targetID = args.Data.sTargetID;
        // Example: an empty sTargetID with SOUND_ERROR while the current subsystem is stack
        // milling resolves to "ConfigMillingError"; with a non-empty id, or any other sound, the
        // id is kept.
        if (string.IsNullOrEmpty(args.Data.sTargetID) == true && SiCSubsystemManager.Instance.CurrentSubSystem == Consts.ESubsystemMap.SUB_SYSTEM_MAP_STACK_MILL
              && args.Data.eSound == Consts.EUserNotificationSound.SOUND_ERROR)
        {
          targetID = _configMillingError;
        }
        // check for dynamically added receiver for specific TargetId (e.g. in some GIS cases we want to listen on "" and "miller" for errors
        if (_notificationHelpers.Find(delegate (WeakReference wr)
        {
          SiCUserNotificationHelper helper = wr.Target as SiCUserNotificationHelper;
          if (helper != null)
          {
            if (helper.IsTargetedAtID(targetID) && helper.TargetArea == args.Data.eTargetArea)
            {
              return true;
            }
          }
          return false;
        }) == null)
        {
          // The new entry is also weak, so whether it survives until the snapshot below depends on
          // what GetInstanceById keeps alive.
          _notificationHelpers.Add(new WeakReference(SiCUserNotificationHelper.GetInstanceById(targetID, args.Data.eTargetArea)));
        }

        // collect affected helpers
        for (int i = _notificationHelpers.Count - 1; i >= 0; --i)
        {
          SiCUserNotificationHelper helper = _notificationHelpers[i].Target as SiCUserNotificationHelper;
          if (helper != null)
          {
            helperList.Add(helper);
          }
          else
          {
            _notificationHelpers.RemoveAt(i);
          }
        }
      }

      // start notifications
      foreach (SiCUserNotificationHelper helper in helperList)
      {
        helper.OnShowUserNotification(this, args);
      }

      // raise event
      if (ShowUserNotification != null)
      {
        ShowUserNotification(this, args);
      }
    }

    /// <summary>
    /// On the GUI thread, ASYNC_POST is raised without being saved, and ASYNC_CONFIRMATION sets the
    /// result to OK and runs the switch without raising anything. Off the GUI thread, a post
    /// replaces any entry with the same GUID, saves the args unless the type is NOTIFICATION, and
    /// raises the event. A confirmation either re-raises the saved args (NOTIFICATION type) or
    /// waits on them (other types), and the entry is then removed or kept. Other actions raise
    /// nothing.
    /// </summary>
    protected void OnShowUserNotificationAsync(VelleVan.Consts.SiSUserNotificationData data)
    {
      if (data.eAction == Consts.EUserNotificationAction.ACTION_ACQ)
        return;

      SiCShowUserNotificationEventArgs args = new SiCShowUserNotificationEventArgs(data);
      if (Dispatcher.CheckAccess()) // GUI Thread
      {
        // The PostMessageBox is called from the GUI thread from where no async results can be delivered
        //  --> handle this like a sync message box and store the reults
        if (data.eAction == Consts.EUserNotificationAction.ACTION_ASYNC_POST)
        {
          args.GuiThreadContext = true;
          RaiseEvent(args);
        }
        // If the Confirmation message is sent from the GUI thread, we'll treat it as an sync message box
        else if (data.eAction == Consts.EUserNotificationAction.ACTION_ASYNC_CONFIRMATION)
        {
          args.Data.eResult = data.eResult = Consts.EUserNotificationResult.RESULT_OK;
          if ((data.eFlags & Consts.EUserNotificationFlags.SILENT) != Consts.EUserNotificationFlags.SILENT)
          {
            if (args.BeforeSubSystemSwitchDelegateList != null)
            {
              foreach (SiCShowUserNotificationEventArgs.CallBeforeSubSystemSwitchDelegate cb in args.BeforeSubSystemSwitchDelegateList)
              {
                if (cb != null)
                {
                  cb(data);
                }
              }
            }
          }
          if (EvalAndSwitchSubSystem(data) && (data.eFlags & Consts.EUserNotificationFlags.QUIET) != Consts.EUserNotificationFlags.QUIET)
          {
            if (args.CallAfterSubSystemSwitch != null)
            {
              args.CallAfterSubSystemSwitch(data);
            }
          }
        }
      }
      else // Task Thread -> invoke call to GUI thread
      {
        #region ACTION_ASYNC
        if (data.eAction == Consts.EUserNotificationAction.ACTION_ASYNC_POST)
        {
          Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
          {
            // A repeated GUID replaces the earlier entry; without the removal, Dictionary.Add
            // would throw on the duplicate key.
            if (_notificationAsyncEventArgsDict.ContainsKey(args.Data.sCallGUID) == true)
            {
              _notificationAsyncEventArgsDict.Remove(args.Data.sCallGUID);
            }
            // Only types other than NOTIFICATION are saved, which are the ones a later
            // confirmation can wait on.
            if (data.eType != Consts.EUserNotificationType.NOTIFICATION)
            {
              _notificationAsyncEventArgsDict.Add(args.Data.sCallGUID, args);
            }
            RaiseEvent(args);
          }));
        }
        #endregion

        // Entries of type NOTIFICATION are always removed at the end; for other types the
        // confirmation outcome below decides.
        bool removeSavedArgs = (data.eType == Consts.EUserNotificationType.NOTIFICATION) ? true : false;

        #region ACTION_ASYNC_CONFIRMATION
        if (data.eAction == Consts.EUserNotificationAction.ACTION_ASYNC_CONFIRMATION)
        {
          if (data.eType == Consts.EUserNotificationType.NOTIFICATION)
          {
            SiCShowUserNotificationEventArgs savedArgs = null;

            // savedArgs is assigned inside the lambda; Invoke completes before the code after it
            // runs.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
              if (_notificationAsyncEventArgsDict.TryGetValue(args.Data.sCallGUID, out savedArgs))
              {
                RaiseEvent(savedArgs); // this fills the OkActionDelegateList and RejectActionDelegateList
                                       // therefore we need to save these callbacks before removal
                args.Data.eResult = savedArgs.Data.eResult; // not in use
              }
              else
              {
                RaiseEvent(args);
              }
              args.Handled = true;
            }));
          }
          else
          {
            SiCShowUserNotificationEventArgs savedArgs = null;

            // Only the lookup is marshalled; the wait that follows runs on the calling thread, so
            // the dispatcher is not blocked while it waits.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
              _notificationAsyncEventArgsDict.TryGetValue(args.Data.sCallGUID, out savedArgs);
            }));

            // When no saved args exist for the GUID, nothing is raised, Handled stays unset and
            // nothing is removed.
            if (savedArgs != null)
            {
              // 1 sets OK, runs the callbacks and the switch, and removes the entry; 0 marks a
              // timeout and keeps the entry, so a later confirmation with the same GUID can wait
              // again; any other value marks an error and removes the entry.
              int confirmation = savedArgs.TryWaitForConfirmation();
              if (confirmation == 1)
              {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                  savedArgs.Data.eResult = data.eResult = Consts.EUserNotificationResult.RESULT_OK;
                  if ((data.eFlags & Consts.EUserNotificationFlags.SILENT) != Consts.EUserNotificationFlags.SILENT)
                  {
                    if (savedArgs.BeforeSubSystemSwitchDelegateList != null)
                    {
                      foreach (SiCShowUserNotificationEventArgs.CallBeforeSubSystemSwitchDelegate cb in savedArgs.BeforeSubSystemSwitchDelegateList)
                      {
                        if (cb != null)
                        {
                          cb(data);
                        }
                      }
                    }
                  }
                  if (EvalAndSwitchSubSystem(data) && (data.eFlags & Consts.EUserNotificationFlags.QUIET) != Consts.EUserNotificationFlags.QUIET)
                  {
                    if (savedArgs.CallAfterSubSystemSwitch != null)
                    {
                      savedArgs.CallAfterSubSystemSwitch(data);
                    }
                  }
                }));

                removeSavedArgs = true;
              }
              else if (confirmation == 0)
              {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                  // not in use
                  savedArgs.Data.eResult = Consts.EUserNotificationResult.RESULT_TIMEOUT;
                }));
                // A kept entry with RESULT_TIMEOUT is still returned by
                // GetAsyncNotificationsForTargetID, which skips only OK and ERROR.
                removeSavedArgs = false;
              }
              else
              {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                  // not in use
                  savedArgs.Data.eResult = Consts.EUserNotificationResult.RESULT_ERROR;
                }));
                removeSavedArgs = true;
              }

              args.Data.eResult = savedArgs.Data.eResult; //not in use
              args.Handled = true;
            }
          }
        }
        #endregion

        // Removal is marshalled to the GUI thread like every other change to the dictionary on
        // this path.
        if (removeSavedArgs == true)
        {
          Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
          {
            if (_notificationAsyncEventArgsDict.ContainsKey(args.Data.sCallGUID) == true)
            {
              _notificationAsyncEventArgsDict.Remove(args.Data.sCallGUID);
            }
          }));
        }
      }
    }

    /// <summary>
    /// Collects saved async notifications whose target id matches case-insensitively and whose
    /// result is neither OK nor ERROR, so pending and timed-out entries are included. The list is
    /// new, but its items are the saved args objects themselves.
    /// </summary>
    public List<SiCShowUserNotificationEventArgs> GetAsyncNotificationsForTargetID(String targetID)
    {
      List<SiCShowUserNotificationEventArgs> lst = new List<SiCShowUserNotificationEventArgs>();
      lock (_notificationAsyncEventArgsDict)
      {
        foreach (SiCShowUserNotificationEventArgs args in _notificationAsyncEventArgsDict.Values)
        {
          if (args.Data.sTargetID.Equals(targetID, StringComparison.OrdinalIgnoreCase) == true
            && args.Data.eResult != Consts.EUserNotificationResult.RESULT_OK && args.Data.eResult != Consts.EUserNotificationResult.RESULT_ERROR)
          {
            lst.Add(args);
          }
        }
      }
      return lst;
    }

    /// <summary>
    /// Returns true only if a tab-activation command was executed. Three gates apply in order: the
    /// PREVENT_SWITCH flag, a result of OK or the raw value 32000, and the command's CanExecute
    /// against the main window. Example: MILLING with RESULT_OK and an executable MillActivate
    /// executes it and returns true; the same data with RESULT_TIMEOUT returns false without
    /// touching any tab. Subsystems without a case return false.
    /// </summary>
    public static bool EvalAndSwitchSubSystem(Consts.SiSUserNotificationData data)
    {
      if ((data.eFlags & Consts.EUserNotificationFlags.PREVENT_SWITCH) == Consts.EUserNotificationFlags.PREVENT_SWITCH)
        return false;

      if (data.eResult != Consts.EUserNotificationResult.RESULT_OK && (int)data.eResult != 32000)
      {
        return false;
      }

      switch (data.eSubsystem)
      {
        case Consts.EUserNotificationSubsystem.ADMINISTRATION:
          if (SiCWFM1Tabs.AdministrationActivate.CanExecute(null, Application.Current.MainWindow))
          {
            SiCWFM1Tabs.AdministrationActivate.Execute(null, Application.Current.MainWindow);
            return true;
          }
          break;

        case Consts.EUserNotificationSubsystem.CONFIGURATION:
          if (SiCWFM1Tabs.ConfigurationActivate.CanExecute(null, Application.Current.MainWindow))
          {
            SiCWFM1Tabs.ConfigurationActivate.Execute(null, Application.Current.MainWindow);
            return true;
          }
          break;

        case Consts.EUserNotificationSubsystem.ACQUISITION:
          if (SiCWFM1Tabs.AcquisitionActivate.CanExecute(null, Application.Current.MainWindow))
          {
            SiCWFM1Tabs.AcquisitionActivate.Execute(null, Application.Current.MainWindow);
            return true;
          }
          break;

        case Consts.EUserNotificationSubsystem.RESTORATION:
          if (SiCWFM1Tabs.RestorationActivate.CanExecute(null, Application.Current.MainWindow))
          {
            SiCWFM1Tabs.RestorationActivate.Execute(null, Application.Current.MainWindow);
            return true;
          }
          break;

        case Consts.EUserNotificationSubsystem.MARGIN:
          if (SiCWFM1Tabs.MarginActivate.CanExecute(null, Application.Current.MainWindow))
          {
            SiCWFM1Tabs.MarginActivate.Execute(null, Application.Current.MainWindow);
            return true;
          }
          break;

        case Consts.EUserNotificationSubsystem.MILLING:
          if (SiCWFM1Tabs.MillActivate.CanExecute(null, Application.Current.MainWindow))
          {
            SiCWFM1Tabs.MillActivate.Execute(null, Application.Current.MainWindow);
            return true;
          }
          break;

        case Consts.EUserNotificationSubsystem.PORTAL:
          if (SiCWFM1Tabs.PortalActivate.CanExecute(null, Application.Current.MainWindow))
          {
            SiCWFM1Tabs.PortalActivate.Execute(null, Application.Current.MainWindow);
            return true;
          }
          break;

        case Consts.EUserNotificationSubsystem.STACK_COLLECTION:
          if (SiCWFM1Tabs.StackCollectActivate.CanExecute(null, Application.Current.MainWindow))
          {
            SiCWFM1Tabs.StackCollectActivate.Execute(null, Application.Current.MainWindow);
            return true;
          }
          break;

        case Consts.EUserNotificationSubsystem.STACK_DESIGN:
          if (SiCWFM1Tabs.StackDesignActivate.CanExecute(null, Application.Current.MainWindow))
          {
            SiCWFM1Tabs.StackDesignActivate.Execute(null, Application.Current.MainWindow);
            return true;
          }
          break;

        case Consts.EUserNotificationSubsystem.STACK_MILLING:
          if (SiCWFM1Tabs.StackMillActivate.CanExecute(null, Application.Current.MainWindow))
          {
            SiCWFM1Tabs.StackMillActivate.Execute(null, Application.Current.MainWindow);
            return true;
          }
          break;
        default:
          break;
      }

      return false;
    }

    /// <summary>
    /// Clears both collections when the visible subsystem becomes NONE, except when leaving stack
    /// milling, so helpers and saved args from stack milling survive. If OldValue is not an
    /// ESubsystemMap, nothing is cleared.
    /// </summary>
    private void Instance_VisibleSubsystemChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (SiCWFLevel1States.Instance.VisibleSubsystem == Consts.ESubsystemMap.SUB_SYSTEM_MAP_NONE)
      {
        if (e.OldValue is Consts.ESubsystemMap)
        {
          if ((Consts.ESubsystemMap)e.OldValue != Consts.ESubsystemMap.SUB_SYSTEM_MAP_STACK_MILL)
          {
            _notificationHelpers.Clear();
            _notificationAsyncEventArgsDict.Clear();
          }
        }
      }
    }
  }
}
