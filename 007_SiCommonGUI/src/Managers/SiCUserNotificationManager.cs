/*
 * Routes user-notification callbacks from the API user-interface manager to GUI helpers and event
 * subscribers. Once a notification is answered, it can also switch the main window to the
 * subsystem named in the notification data. A single lazily created instance registers
 * OnShowUserNotification, which splits work into a synchronous path and an asynchronous path. The
 * synchronous path blocks the calling thread until the notification is confirmed. In the
 * asynchronous path, a start message stores its event args by call GUID, and a later end message
 * looks them up, waits for confirmation and copies the result back. RaiseEvent informs every live
 * helper first and then the ShowUserNotification event. A change of the visible subsystem can
 * clear the helper list and the stored args.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Both notification paths hand work to the GUI thread through
    /// Application.Current.Dispatcher.Invoke, and they read shared state mostly inside those Invoke
    /// calls.
    /// </summary>
    public class SiCUserNotificationManager
    {
        #region Data members and properties

        // Properties
        public string ConfigMillingError { get { return _configMillingError; } }
        /// <summary>
        /// Captured at construction, so CheckAccess is true only on the thread that first touched
        /// Instance; from any other thread the handlers marshal their work instead of running it
        /// inline.
        /// </summary>
        public Dispatcher Dispatcher { get; private set; }


        // Data members
        List<WeakReference> _notificationHelpers = new List<WeakReference>();
        /// <summary>
        /// Substitute target ID used by RaiseEvent when an untargeted error notification arrives
        /// while the stack design subsystem is current.
        /// </summary>
        private string _configMillingError = "ConfigMillingError";
        /// <summary>
        /// Holds the args of asynchronous notifications that wait for a separate end message, keyed
        /// by call GUID; inform-type starts are never stored here.
        /// </summary>
        Dictionary<string, SiCShowUserNotificationEventArgs> _notificationAsyncEventArgsDict;
        #endregion

        //===========================================================================
        #region Constructors
        #endregion

        //===========================================================================
        private SiCUserNotificationManager()
        {
            Dispatcher = Dispatcher.CurrentDispatcher;
            // The key comparison ignores case, so two call GUIDs that differ only in letter case
            // map to the same entry.
            _notificationAsyncEventArgsDict = new Dictionary<string, SiCShowUserNotificationEventArgs>(StringComparer.OrdinalIgnoreCase);
            // The subscription lasts as long as the singleton; the handler clears the helper list
            // and the stored args when no subsystem is visible any more.
            SiCWFLevel1States.Instance.VisibleSubsystemChanged += Instance_VisibleSubsystemChanged;
        }


        //===========================================================================
        #region Singleton pattern implementation
        /// <summary>
        /// Singleton pattern implementation
        /// </summary>
        public static SiCUserNotificationManager Instance
        {
            get
            {
                // The first access both creates the instance and registers its callback; later
                // accesses return the same object.
                InitInstance();
                return _instance;
            }
        }

        static private SiCUserNotificationManager _instance = null;

        internal static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCUserNotificationManager();
                // Registration follows construction, so the callback is hooked once for each
                // created instance.
                _instance.Register();
            }
        }


        #endregion

        //===========================================================================
        #region Events
        /// <summary>
        /// Event - a user notification is to be shown
        /// </summary>
        [Category("Notification")]
        [Description("Show User Notification")]
        public event ShowUserNotificationEventHandler ShowUserNotification;
        public delegate void ShowUserNotificationEventHandler(object sender, SiCShowUserNotificationEventArgs args);
        #endregion

        //===========================================================================
        #region Register/Unregister

        protected void Register()
        {
            // register callbacks
            SiCAPIUserInterfaceManager.Instance.RegisterDelegate(new SiCAPIShowUserNotificationCallback.Delegate(OnShowUserNotification));
        }

        /// <summary>
        /// Detaches the callback that Register attached; the singleton instance itself is kept.
        /// </summary>
        public void Unregister()
        {
            // unregister all previously registered callbacks
            SiCAPIUserInterfaceManager.Instance.UnregisterDelegate(new SiCAPIShowUserNotificationCallback.Delegate(OnShowUserNotification));
        }
        #endregion

        /// <summary>
        /// Every action other than NOTIFY_SYNC, including both async start and async end, goes to
        /// the asynchronous path.
        /// </summary>
        protected void OnShowUserNotification(SiSUserNotificationData data)
        {
            if(data.eAction == EUserNotificationAction.NOTIFY_SYNC)
            {
                OnShowUserNotificationSync(data);
            }
            else
            {
                OnShowUserNotificationAsync(data);
            }
        }

        protected void OnShowUserNotificationSync(SiSUserNotificationData data)
        {
            // The guard lets this method be called directly without going through
            // OnShowUserNotification.
            if (data.eAction != EUserNotificationAction.NOTIFY_SYNC) return;
            SiCShowUserNotificationEventArgs args = new SiCShowUserNotificationEventArgs(data);
            // On the captured thread the notification is raised inline and treated as confirmed at
            // once, with no wait; from other threads it is marshalled and the caller blocks until
            // it is confirmed.
            if (Dispatcher.CheckAccess())
            {
                args.GuiThreadContext = true;
                RaiseEvent(args);
                // don't wait for async confirm
                args.Data.eResult = data.eResult = EUserNotificationResult.OK;
                // A set discardSubSystemSwitchBeforeInformCallback bit skips the before-switch
                // callbacks; a null list is tolerated and null entries in it are skipped.
                if (((data.eFlags & EUserNotificationFlags.discardSubSystemSwitchBeforeInformCallback) == 0) && (args.BeforeSubSystemSwitchDelegateList != null))
                {
                    foreach (SiCShowUserNotificationEventArgs.CallBeforeSubSystemSwitchDelegate nfy in args.BeforeSubSystemSwitchDelegateList)
                    {
                        if (nfy != null)
                        {
                            nfy(data);
                        }
                    }
                }
                // Because && evaluates left to right, the subsystem switch is attempted even when
                // the after-callback flag is set; the after-switch callback runs only if a tab
                // command actually executed.
                if (EvalAndSwitchSubSystem(data) && ((data.eFlags & EUserNotificationFlags.discardSubSystemSwitchAfterInformCallback) == 0) && (args.CallAfterSubSystemSwitch != null))
                {
                    args.CallAfterSubSystemSwitch(data);
                }
            }
            else
            {
                // Without a main window nothing is raised, nothing is awaited and data.eResult is
                // left as it came in.
                if (Application.Current?.MainWindow != null)
                {
                    // Invoke blocks until the helpers and subscribers have run on the GUI thread.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        RaiseEvent(args);
                    }));

                    // The wait happens on the calling thread, between the two Invoke calls, so the
                    // GUI thread stays free while the user answers.
                    args.WaitForConfirmation();

                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        // After confirmation the same result, callback and switch sequence as the
                        // inline branch runs, this time on the GUI thread.
                        args.Data.eResult = data.eResult = EUserNotificationResult.OK;                        
                        if (((data.eFlags & EUserNotificationFlags.discardSubSystemSwitchBeforeInformCallback) == 0) && (args.BeforeSubSystemSwitchDelegateList != null))
                        {
                            foreach (SiCShowUserNotificationEventArgs.CallBeforeSubSystemSwitchDelegate nfy in args.BeforeSubSystemSwitchDelegateList)
                            {
                                if (nfy != null)
                                {
                                    nfy(data);
                                }
                            }
                        }
                        if (EvalAndSwitchSubSystem(data) && ((data.eFlags & EUserNotificationFlags.discardSubSystemSwitchAfterInformCallback) == 0) && (args.CallAfterSubSystemSwitch != null))
                        {
                            args.CallAfterSubSystemSwitch(data);
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// Dead weak references are pruned from the end backwards, so RemoveAt never shifts an
        /// index that is still to be visited; the new helper is then appended.
        /// </summary>
        internal void AddNotificationHelper(SiCUserNotificationHelper helper)
        {
            // we need to check also for still alive instances, as they are no longer necessarily present as (static) resources anymore and hence after a certain time might have died
            lock (_notificationHelpers)
            {
                for (int i = _notificationHelpers.Count - 1; i >= 0; --i)
                {
                    if(_notificationHelpers[i].Target == null)
                    {
                        _notificationHelpers.RemoveAt(i);
                    }
                }
                _notificationHelpers.Add(new WeakReference(helper));
            }
        }

        /// <summary>
        /// Resolves the effective target ID, makes sure a helper exists for that target and area,
        /// and then notifies every live helper followed by the event subscribers.
        /// </summary>
        private void RaiseEvent(SiCShowUserNotificationEventArgs args)
        {
            string targetID;
            List<SiCUserNotificationHelper> helpers = new List<SiCUserNotificationHelper>(); 
            lock (_notificationHelpers)
            {
                targetID = args.Data.sTargetID;
                // Example: an empty sTargetID, current subsystem STACK_DESIGN and sound EC_ERROR
                // give a targetID of "ConfigMillingError"; any other combination keeps the data's
                // own ID.
                if(String.IsNullOrEmpty(args.Data.sTargetID) &&
                    SiCSubsystemManager.Instance.CurrentSubSystem == ESubsystemMap.STACK_DESIGN &&
                    args.Data.eSound == EUserNotificationSound.EC_ERROR)
                {
                    targetID = _configMillingError;
                }

                // A helper matches only when it is alive, targets this ID and has the same target
                // area; if none matches, one is obtained through GetInstanceById and held only by
                // a weak reference.
                if (_notificationHelpers.Find(wr =>
                {
                    SiCUserNotificationHelper helper = wr.Target as SiCUserNotificationHelper;
                    if (helper != null && helper.IsTargetedAtID(targetID) && helper.TargetArea == args.Data.eTargetArea)
                    {
                        return true;
                    }
                    return false;
                }) == null)
                {
                    //temporarily create a new SiCUserNotificationHelper for sTargetID
                    _notificationHelpers.Add(new WeakReference(SiCUserNotificationHelper.GetInstanceById(targetID, args.Data.eTargetArea)));
                }

                //Cleanup of no longer existing helpers
                for (int i = _notificationHelpers.Count - 1; i >= 0; --i)
                {
                    // The walk runs from the last entry to the first, so helpers are notified
                    // newest first; entries whose target has been collected are dropped along the
                    // way.
                    SiCUserNotificationHelper scotchHelper = _notificationHelpers[i].Target as SiCUserNotificationHelper;
                    if (scotchHelper != null)
                    {
                        helpers.Add(scotchHelper);
                    }
                    else
                    {
                        _notificationHelpers.RemoveAt(i);
                    }
                }
            }
            // The helpers are called after the lock is released, from the strong references
            // collected above, so a helper collected meanwhile is still notified this time.
            foreach (SiCUserNotificationHelper helper in helpers)
            {
                helper.OnShowUserNotification(this, args);
            }
            // now inform subscribers, which on their own determine the area they should care about
            if (ShowUserNotification != null)
            {
                // Subscribers are informed after all helpers and receive the same args instance.
                ShowUserNotification(this, args);
            }
        }

        /// <summary>
        /// Handles NOTIFY_ASYNC_START and NOTIFY_ASYNC_END; the stored args link a start message to
        /// its end message through sCallGUID.
        /// </summary>
        protected void OnShowUserNotificationAsync(SiSUserNotificationData data)
        {
            if (data.eAction == EUserNotificationAction.NOTIFY_SYNC) return;

            SiCShowUserNotificationEventArgs args = new SiCShowUserNotificationEventArgs(data);
            bool callAfterSubswitch = false; //Normally this only happens on confirmation of active notification, but in this timeline we can check right away. Otherwise we might have deadlocks on the gui thread, when the gui thread is still waiting for transition to async.
            // On the captured thread a start is only raised and never stored, and an end runs the
            // confirm-and-switch sequence at once; the dictionary is not touched in this branch.
            if (Dispatcher.CheckAccess())
            {
                if (data.eAction == EUserNotificationAction.NOTIFY_ASYNC_START)
                {
                    args.GuiThreadContext = true;
                    RaiseEvent(args);
                }
                else if (data.eAction == EUserNotificationAction.NOTIFY_ASYNC_END)
                {
                    args.Data.eResult = data.eResult = EUserNotificationResult.OK;
                    if (((data.eFlags & EUserNotificationFlags.discardSubSystemSwitchBeforeInformCallback) == 0) && (args.BeforeSubSystemSwitchDelegateList != null))
                    {
                        foreach (SiCShowUserNotificationEventArgs.CallBeforeSubSystemSwitchDelegate nfy in args.BeforeSubSystemSwitchDelegateList)
                        {
                            if (nfy != null)
                            {
                                nfy(data);
                            }
                        }
                    }
                    if (EvalAndSwitchSubSystem(data) && ((data.eFlags & EUserNotificationFlags.discardSubSystemSwitchAfterInformCallback) == 0) && (args.CallAfterSubSystemSwitch != null))
                    {
                        args.CallAfterSubSystemSwitch(data);
                    }
                }
            }
            else
            {
                // Any earlier entry with the same call GUID is removed first, because
                // Dictionary.Add throws on a duplicate key.
                if (data.eAction == EUserNotificationAction.NOTIFY_ASYNC_START && Application.Current != null)
                {
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        if (_notificationAsyncEventArgsDict.ContainsKey(args.Data.sCallGUID))
                        {
                            // remove this entry
                            _notificationAsyncEventArgsDict.Remove(args.Data.sCallGUID);
                        }
                        if (data.eType != EUserNotificationType.ENT_INFORM) //Async end only when waiting for response - or in this case we will by a sync call for informs.
                        {
                            // keep for async confirmation request!
                            _notificationAsyncEventArgsDict.Add(args.Data.sCallGUID, args);
                        }
                        RaiseEvent(args);
                    }));
                }
                // Inform notifications are marked for cleanup on every message; non-informs are
                // marked only after their end message is handled.
                callAfterSubswitch = data.eType == EUserNotificationType.ENT_INFORM;
                if (data.eAction == EUserNotificationAction.NOTIFY_ASYNC_END && Application.Current != null)
                {
                    // Inform starts are never stored, so a hit here means an earlier non-inform
                    // start used the same call GUID; its saved args are raised again and their
                    // result is copied back.
                    if (data.eType == EUserNotificationType.ENT_INFORM)
                    {
                        //No actual async confirmation - just directly transmit it back.
                        // keep for async confirmation request!
                        SiCShowUserNotificationEventArgs savedArgs = null;
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                        {
                            if (_notificationAsyncEventArgsDict.TryGetValue(args.Data.sCallGUID, out savedArgs))
                            {
                                RaiseEvent(savedArgs);
                                args.Data.eResult = savedArgs.Data.eResult;
                            }
                            else
                            {
                                RaiseEvent(args);
                            }
                            // Handled tells the caller that the end message was processed and that
                            // eResult now holds the answer.
                            args.Handled = true;
                        }));
                    } 
                    else
                    {
                        // try to find the WaitHandle we used in OnShowUserNotificationAsync
                        SiCShowUserNotificationEventArgs savedArgs = null;
                        // The lookup runs on the GUI thread, where the entries are added and
                        // removed.
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => {
                            _notificationAsyncEventArgsDict.TryGetValue(args.Data.sCallGUID, out savedArgs);
                        }));
                        if (savedArgs == null)
                        {
                            // With no saved start, neither the result nor Handled is set and
                            // nothing is cleaned up.
                            return;
                        }

                        // 1 (confirmed) switches the subsystem as in the sync path. -1 (not
                        // allowed or shutting down) marks INTERNAL_ERROR and keeps the entry. 0
                        // (still open) marks WAIT_END and removes the entry.
                        switch (savedArgs.TryWaitForConfirmation())
                        {
                            // TryWaitForConfirmation runs on this thread, outside any Invoke, so
                            // the GUI thread can still process the confirmation.
                            case 1:
                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                                {
                                    savedArgs.Data.eResult = data.eResult = EUserNotificationResult.OK;
                                    if (((data.eFlags & EUserNotificationFlags.discardSubSystemSwitchBeforeInformCallback) == 0) && (savedArgs.BeforeSubSystemSwitchDelegateList != null))
                                    {
                                        foreach (SiCShowUserNotificationEventArgs.CallBeforeSubSystemSwitchDelegate nfy in savedArgs.BeforeSubSystemSwitchDelegateList)
                                        {
                                            if (nfy != null)
                                            {
                                                nfy(data);
                                            }
                                        }
                                    }
                                    if (EvalAndSwitchSubSystem(data) && ((data.eFlags & EUserNotificationFlags.discardSubSystemSwitchAfterInformCallback) == 0) && (savedArgs.CallAfterSubSystemSwitch != null))
                                    {
                                        savedArgs.CallAfterSubSystemSwitch(data);
                                    }
                                }));
                                // Marks the entry for removal at the end of the method.
                                callAfterSubswitch = true;
                                break;
                            case -1:
                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                                {
                                    savedArgs.Data.eResult = EUserNotificationResult.INTERNAL_ERROR;
                                }));
                                // The entry is kept with INTERNAL_ERROR, so
                                // GetAsyncNotificationsForTargetID still returns it.
                                callAfterSubswitch = false;
                                break;
                            default:
                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                                {
                                    savedArgs.Data.eResult = EUserNotificationResult.WAIT_END;
                                })); // END because of IM-timeout
                                // A WAIT_END entry is removed; it would be filtered out of
                                // GetAsyncNotificationsForTargetID anyway.
                                callAfterSubswitch = true;
                                break;
                        }

                        // Copies the outcome into the caller's data, whichever case was taken.
                        args.Data.eResult = savedArgs.Data.eResult;
                        args.Handled = true;
                    }
                }

                // Removes the entry for this call GUID on the GUI thread once it is no longer
                // needed.
                if (callAfterSubswitch && Application.Current != null)
                {
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        // always remove entry after confirmation
                        if (_notificationAsyncEventArgsDict.ContainsKey(args.Data.sCallGUID))
                        {
                            _notificationAsyncEventArgsDict.Remove(args.Data.sCallGUID);
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// Returns the stored async args for a target ID, compared without case, that are still
        /// unanswered or ended in an error. Entries whose result is OK or WAIT_END are left out, so
        /// an entry kept after a -1 wait (INTERNAL_ERROR) is included.
        /// </summary>
        public List<SiCShowUserNotificationEventArgs> GetAsyncNotificationsForTargetID(string targetID)
        {
            List<SiCShowUserNotificationEventArgs> result = new List<SiCShowUserNotificationEventArgs>();
            lock (_notificationAsyncEventArgsDict)
            {
                foreach (SiCShowUserNotificationEventArgs args in _notificationAsyncEventArgsDict.Values)
                {
                    if (args.Data.sTargetID.Equals(targetID, StringComparison.OrdinalIgnoreCase) &&
                        args.Data.eResult != EUserNotificationResult.OK && args.Data.eResult != EUserNotificationResult.WAIT_END)
                    {
                        result.Add(args);
                    }
                }
            }
            return result;
        }




        /// <summary>
        /// Returns true only when a tab command was actually executed. The discard flag must be
        /// clear, the result must be OK or USER_OTHER, a main window must exist and the command
        /// must allow execution. Example: USER_OTHER with UNS_MILL executes MillActivate when it
        /// can execute and returns true.
        /// </summary>
        public static bool EvalAndSwitchSubSystem(SiSUserNotificationData data)
        {
            // The skip applies only when every bit of discardSubSystemSwitch is set in eFlags.
            if ((data.eFlags & EUserNotificationFlags.discardSubSystemSwitch) == EUserNotificationFlags.discardSubSystemSwitch)
            {
                // skip
                return false;
            }
            if ((data.eResult != EUserNotificationResult.OK) &&
                (data.eResult != EUserNotificationResult.USER_OTHER))
            {
                // no OK and no USER_OTHER => skip
                return false;
            }
            if (Application.Current?.MainWindow != null)
            {
                // Each case first asks the command whether it can execute against the main window,
                // so a disabled tab leaves the subsystem unchanged; a subsystem value without a
                // case returns false.
                switch (data.eSubsystem)
                {
                    case EUserNotificationSubsystem.UNS_ADMINISTRATION:
                        if (!SiCWFM1Tabs.AdministrationActivate.CanExecute(null, Application.Current.MainWindow))
                        {
                            return false;
                        }
                        SiCWFM1Tabs.AdministrationActivate.Execute(null, Application.Current.MainWindow);
                        return true;
                    case EUserNotificationSubsystem.UNS_CONFIGURATION:
                        if (!SiCWFM1Tabs.ConfigurationActivate.CanExecute(null, Application.Current.MainWindow))
                        {
                            return false;
                        }
                        SiCWFM1Tabs.ConfigurationActivate.Execute(null, Application.Current.MainWindow);
                        return true;
                    case EUserNotificationSubsystem.UNS_ACQUISITION:
                        if (!SiCWFM1Tabs.AcquisitionActivate.CanExecute(null, Application.Current.MainWindow))
                        {
                            return false;
                        }
                        SiCWFM1Tabs.AcquisitionActivate.Execute(null, Application.Current.MainWindow);
                        return true;
                    case EUserNotificationSubsystem.UNS_RESTORATION:
                        if (!SiCWFM1Tabs.RestorationActivate.CanExecute(null, Application.Current.MainWindow))
                        {
                            return false;
                        }
                        SiCWFM1Tabs.RestorationActivate.Execute(null, Application.Current.MainWindow);
                        return true;
                    case EUserNotificationSubsystem.UNS_MARGIN:
                        if (!SiCWFM1Tabs.MarginActivate.CanExecute(null, Application.Current.MainWindow))
                        {
                            return false;
                        }
                        SiCWFM1Tabs.MarginActivate.Execute(null, Application.Current.MainWindow);
                        return true;
                    case EUserNotificationSubsystem.UNS_MILL:
                        if (!SiCWFM1Tabs.MillActivate.CanExecute(null, Application.Current.MainWindow))
                        {
                            return false;
                        }
                        SiCWFM1Tabs.MillActivate.Execute(null, Application.Current.MainWindow);
                        return true;
                    case EUserNotificationSubsystem.UNS_PORTAL:
                        if (!SiCWFM1Tabs.PortalActivate.CanExecute(null, Application.Current.MainWindow))
                        {
                            return false;
                        }
                        SiCWFM1Tabs.PortalActivate.Execute(null, Application.Current.MainWindow);
                        return true;
                    case EUserNotificationSubsystem.UNS_STACK_COLLECT:
                        if (!SiCWFM1Tabs.StackCollectActivate.CanExecute(null, Application.Current.MainWindow))
                        {
                            return false;
                        }
                        SiCWFM1Tabs.StackCollectActivate.Execute(null, Application.Current.MainWindow);
                        return true;
                    case EUserNotificationSubsystem.UNS_STACK_DESIGN:
                        if (!SiCWFM1Tabs.StackDesignActivate.CanExecute(null, Application.Current.MainWindow))
                        {
                            return false;
                        }
                        SiCWFM1Tabs.StackDesignActivate.Execute(null, Application.Current.MainWindow);
                        return true;
                    case EUserNotificationSubsystem.UNS_STACK_MILL:
                        if (!SiCWFM1Tabs.StackMillActivate.CanExecute(null, Application.Current.MainWindow))
                        {
                            return false;
                        }
                        SiCWFM1Tabs.StackMillActivate.Execute(null, Application.Current.MainWindow);
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the helper list and the stored async args when the visible subsystem becomes NONE
        /// and the old value was a subsystem other than STACK_DESIGN. Example: ACQUISITION to NONE
        /// clears both, while STACK_DESIGN to NONE keeps them; a non-enum old value also keeps
        /// them.
        /// </summary>
        private void Instance_VisibleSubsystemChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (((SiCWFLevel1States.Instance.VisibleSubsystem == ESubsystemMap.NONE) && ((e.OldValue is ESubsystemMap)) && ((ESubsystemMap)e.OldValue != ESubsystemMap.STACK_DESIGN)))
            {
                // remove
                _notificationHelpers.Clear();
                _notificationAsyncEventArgsDict.Clear();
            }
        }
    }
}
