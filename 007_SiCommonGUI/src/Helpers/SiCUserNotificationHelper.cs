/*
 * Routes user notifications for one target area to a step menu dialog, showing one notification at
 * a time and holding the rest in a queue. Notifications arrive through OnShowUserNotification and
 * are filtered by target area and target ID. A GUI-thread call is answered at once, a Reset goes
 * to ProcessResetNotification, and anything else interrupts or is queued.
 * ProcessNextEventArgsQueueItem promotes the next unraised entry to CurrentNotificationEventArgs,
 * whose setter plays a sound and raises NotificationChangedEvent. A static, case-insensitive cache
 * of helpers keyed by id is emptied when the visible subsystem becomes Sub_Unknown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.Managers;
using FenraNo.Base;
using FenraNo.Manager;
using FenraNo.StepMenu;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Each instance registers itself with SiCUserNotificationManager on construction and keeps at
    /// most one current notification plus a FIFO queue of waiting ones. A StepMenuWrapper exists
    /// only for the current notification, because the CurrentNotificationEventArgs setter disposes
    /// it on every change.
    /// </summary>
    public class SiCUserNotificationHelper
    {

        #region Private fields

        /// <summary>
        /// Helpers created by GetInstanceById or CreateInstanceById, keyed with OrdinalIgnoreCase,
        /// so "Abc" and "ABC" share one entry. Static, so shared by all helpers;
        /// Instance_VisibleSubsystemChanged empties it.
        /// </summary>
        private static Dictionary<string, SiCUserNotificationHelper> _oldNotifications;

        /// <summary>
        /// IDs this helper answers for. Lookups here use exact, case-sensitive string equality,
        /// unlike the static cache. An empty collection makes OnShowUserNotification ignore every
        /// notification.
        /// </summary>
        private readonly ObservableCollection<string> _targetIDs = new ObservableCollection<string>();
        /// <summary>
        /// Notifications waiting behind the current one, in arrival order. Entries may already be
        /// raised elsewhere; ProcessNextEventArgsQueueItem discards those as it dequeues them. The
        /// queue is rebuilt as a new instance when ConfirmNotification or ProcessResetNotification
        /// removes single entries.
        /// </summary>
        private Queue<SiCShowUserNotificationEventArgs> _notificationEventArgsQueue = new Queue<SiCShowUserNotificationEventArgs>();

        /// <summary>
        /// Dialog for the current notification; null until CurrentNotificationDialogVisible is
        /// first set true, and disposed and nulled whenever the current notification changes.
        /// </summary>
        private StepMenuWrapper _currentStepMenuWrapper;

        /// <summary>
        /// Targetarea to listen on.
        /// </summary>
        private EUserNotificationTargetArea _targetArea;

        /// <summary>
        /// Current event arg being processed.
        /// </summary>
        private SiCShowUserNotificationEventArgs _currentNotificationEventArgs;
        /// <summary>
        /// Callbacks handed to each notification this helper confirms, through its
        /// BeforeSubSystemSwitchDelegateList.
        /// </summary>
        private List<SiCShowUserNotificationEventArgs.CallBeforeSubSystemSwitchDelegate> _beforeSubSystemSwitchDelegateList;
        #endregion

        #region Public fields

        /// <summary>
        /// Event gets throwen to observers every time there is a notification updated.
        /// </summary>
        public event NotificationChangedEventHandler NotificationChangedEvent;

        /// <summary>
        /// The notification target area this helper is bound to.
        /// </summary>
        public EUserNotificationTargetArea TargetArea
        {
            get { return _targetArea; }
            set { _targetArea = value; }
        }

        /// <summary>
        /// Event arg of the notification currently being displayed.
        /// </summary>
        public SiCShowUserNotificationEventArgs CurrentNotificationEventArgs
        {
            get { return _currentNotificationEventArgs; }
            // Assigning the same instance does nothing: no sound, no dialog disposal and no
            // NotificationChangedEvent. Any other assignment, including null, disposes the open
            // dialog first, so a dialog never outlives the notification it was built for.
            protected set
            {
                if (_currentNotificationEventArgs == value)
                {
                    return;
                }

                if (_currentStepMenuWrapper != null)
                {
                    _currentStepMenuWrapper.Dispose();
                    _currentStepMenuWrapper = null;
                }

                _currentNotificationEventArgs = value;

                if (_currentNotificationEventArgs != null)
                {
                    // Sound is not yet displayed - playing
                    if (_currentNotificationEventArgs.Data.eSound != EUserNotificationSound.NoSound
                        && !_currentNotificationEventArgs.Displayed)
                    {
                        // The sound plays only while Displayed is false. OnShowUserNotification
                        // clears Displayed when a notification is interrupted, so it sounds again
                        // when it comes back from the queue.
                        var soundData = new SiSSoundData();

                        switch (_currentNotificationEventArgs.Data.eSound)
                        {
                            // Milling-completed sound: the user's Sounds setting selects the
                            // finished sound; when that setting is off, a configuration flag
                            // chooses between the fallback SoundZeroRep_1 and silence.
                            case EUserNotificationSound.SoundMillingCompleted:
                                if (SiCConfigurationManager.Instance.GetConfigBool(
                                    SiCConfigurationManager.SiEConfigScope.User,
                                    SiCConfigurationManager.SiEConfigSection.Sounds,
                                    SiCConfigurationManager.Instance.Configuration.UserNotificationConfiguration.IsMillingCompletedSoundActivatedKeyName,
                                    SiCConfigurationManager.Instance.Configuration.UserNotificationConfiguration.IsMillingCompletedSoundInitialActivated))
                                {
                                    soundData.eType = ESoundType.SoundCerecFinished;
                                }
                                else
                                {
                                    soundData.eType = SiCConfigurationManager.Instance.Configuration.UserNotificationConfiguration.PlaySoundWhenMillingCompletedSoundIsDeactivated 
                                                        ? ESoundType.SoundZeroRep_1
                                                        : ESoundType.NoSound;
                                }
                                break;
                            // Milling-error sound: the user's error-sound setting selects the
                            // error sound, otherwise a configuration flag chooses SoundZeroRep_1
                            // or silence.
                            case EUserNotificationSound.SoundMillingError:
                                if (SiCConfigurationManager.Instance.GetConfigBool(
                                    SiCConfigurationManager.SiEConfigScope.User,
                                    SiCConfigurationManager.SiEConfigSection.Sounds,
                                    SiCConfigurationManager.Instance.Configuration.UserNotificationConfiguration.IsMillingErrorSoundActivatedKeyName,
                                    SiCConfigurationManager.Instance.Configuration.UserNotificationConfiguration.IsMillingErrorSoundInitialActivated))
                                {
                                    soundData.eType = ESoundType.SoundCerecError;
                                }
                                else
                                {
                                    soundData.eType = SiCConfigurationManager.Instance.Configuration.UserNotificationConfiguration.PlaySoundWhenMillingCompletedSoundIsDeactivated 
                                        ? ESoundType.SoundZeroRep_1
                                        : ESoundType.NoSound;
                                }
                                break;
                            // Every other sound value reaching this switch (NoSound is excluded by
                            // the check above) maps to SoundZeroRep_1.
                            default:
                                soundData.eType = ESoundType.SoundZeroRep_1;
                                break;
                        }

                        var apiMessage = new SiCAPIMessageGUIPlaySound(soundData);
                        apiMessage.Post();
                    }

                    // Marked displayed even when no sound was needed, so re-assigning the same
                    // args later stays silent.
                    _currentNotificationEventArgs.Displayed = true;
                }

                // Raised on every real change, also when the value becomes null, so observers
                // learn both about a new notification and about the current one ending.
                RaiseNotificationChangedEvent();
            }
        }



        /// <summary>
        /// Set by the restoration selector button while its element shows the mill progress.
        /// </summary>
        public bool IsMillProgressModeActive { get; set; }

        /// <summary>
        /// True if the dialog is shown.
        /// </summary>
        public bool CurrentNotificationDialogVisible
        {
            get
            {
                // False while no dialog was built and also after Cancel hid it; the wrapper
                // survives hiding and is only removed when the current notification changes.
                return _currentStepMenuWrapper != null && _currentStepMenuWrapper.StepMenu.IsVisible;
            }
            set
            {
                // First show builds the dialog for the current notification and stops its
                // auto-confirm timer, so OnEventArgConfirmationTimeout, which checks for a running
                // timer, no longer confirms it while the user sees it. With no current
                // notification nothing happens.
                if (value && _currentStepMenuWrapper == null)
                {
                    var eventArgs = CurrentNotificationEventArgs;
                    if (eventArgs != null)
                    {
                        eventArgs.StopAutoConfirmTimer();

                        // The wrapper constructor already registers the context bar options, so
                        // this path does not register them again.
                        _currentStepMenuWrapper = new StepMenuWrapper(this, eventArgs);
                        _currentStepMenuWrapper.StepMenu.IsVisible = true;
                    }
                }
                else
                {
                    // Later shows and hides reuse the same wrapper: showing registers the OK and
                    // Cancel context bar options again, hiding removes them, and the notification
                    // stays current and unanswered.
                    if (value)
                    {
                        _currentStepMenuWrapper?.RegisterContextBarOptions();
                    }
                    else
                    {
                        _currentStepMenuWrapper?.UnregisterContextBarOptions();
                    }

                    if (_currentStepMenuWrapper != null)
                    {
                        _currentStepMenuWrapper.StepMenu.IsVisible = value;
                    }
                }
            }
        }

        /// <summary>
        ///  Gets the type of the current notification.
        /// </summary>
        /// <value>The type of the current notification.</value>
        public EUserNotificationType CurrentNotificationType
        {
            get
            {
                // A notification without Data reports None, the same as having no current
                // notification.
                if (CurrentNotificationEventArgs != null && CurrentNotificationEventArgs.Data != null)
                {
                    return CurrentNotificationEventArgs.Data.eType;
                }

                return EUserNotificationType.None;
            }
        }

        /// <summary>
        /// Indicates whether there is a notification currently active.
        /// </summary>
        public bool IsCurrentNotificationActive
        {
            get { return CurrentNotificationEventArgs != null; }
        }

        #endregion

        #region Construction / Destruction / Init


        /// <summary>
        /// Registers the new helper with SiCUserNotificationManager, whose instance
        /// OnShowUserNotification casts its sender to. A non-null delegate becomes the first entry
        /// of the list passed on with confirmed notifications.
        /// </summary>
        public SiCUserNotificationHelper(EUserNotificationTargetArea targetArea, SiCShowUserNotificationEventArgs.CallBeforeSubSystemSwitchDelegate dgBeforeSubSystemSwitch = null)
        {
            TargetArea = targetArea;

            _beforeSubSystemSwitchDelegateList = new List<SiCShowUserNotificationEventArgs.CallBeforeSubSystemSwitchDelegate>();
            if (dgBeforeSubSystemSwitch != null)
            {
                _beforeSubSystemSwitchDelegateList.Add(dgBeforeSubSystemSwitch);
            }
            SiCUserNotificationManager.Instance.AddNotificationHelper(this);
        }
        #endregion

        #region All the static methods



        /// <summary>
        /// Runs once before the class is first used. The handler is private and is attached only
        /// here, so it stays attached to SiCWFLevel1States.
        /// </summary>
        static SiCUserNotificationHelper()
        {
            _oldNotifications = new Dictionary<string, SiCUserNotificationHelper>(StringComparer.OrdinalIgnoreCase);

            // automatic cleanup
            SiCWFLevel1States.Instance.VisibleSubsystemChanged += Instance_VisibleSubsystemChanged;
        }

        /// <summary>
        /// Only a switch to Sub_Unknown triggers cleanup. Each cached helper loses its dialog, then
        /// the cache is emptied, so the next GetInstanceById for any id constructs a fresh helper.
        /// </summary>
        private static void Instance_VisibleSubsystemChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (SiCWFLevel1States.Instance.VisibleSubsystem == ESubsystemMap.Sub_Unknown)
            {
                foreach (var keyValuePair in _oldNotifications)
                {
                    if (keyValuePair.Value._currentStepMenuWrapper != null)
                    {
                        keyValuePair.Value._currentStepMenuWrapper.Dispose();
                        keyValuePair.Value._currentStepMenuWrapper = null;
                    }
                }

                _oldNotifications.Clear();
            }
        }

        /// <summary>
        /// Returns null for a null, empty or whitespace id. If the id is cached under another
        /// target area, a new helper for this area replaces the cached one.
        /// </summary>
        public static SiCUserNotificationHelper GetInstanceById(string id, EUserNotificationTargetArea targetArea)
        {
            SiCUserNotificationHelper result = null;

            if (!string.IsNullOrWhiteSpace(id))
            {
                // Example: with "X" cached for area A, GetInstanceById("x", A) returns it thanks
                // to the case-insensitive keys, while GetInstanceById("x", B) builds a new helper
                // for B that replaces the cached entry.
                if (_oldNotifications.ContainsKey(id) && _oldNotifications[id].TargetArea == targetArea)
                {
                    result = _oldNotifications[id];
                }
                else
                {
                    // Setting the target ID goes through AddTargetID, which also replays
                    // notifications the manager already holds for this id.
                    result = new SiCUserNotificationHelper(targetArea);
                    result.SetTargetID(id);
                    _oldNotifications[id] = result;
                }
            }

            return result;
        }

        /// <summary>
        /// Same rules as GetInstanceById, but without returning the helper. An id cached under a
        /// different area is replaced.
        /// </summary>
        public static void CreateInstanceById(string id, EUserNotificationTargetArea targetArea)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                return;
            }
            if (_oldNotifications.ContainsKey(id) && _oldNotifications[id].TargetArea == targetArea)
            {
                return;
            }

            // Constructed only when the id is missing or cached for another area; the existing
            // entry is overwritten in the latter case.
            var result = new SiCUserNotificationHelper(targetArea);
            result.SetTargetID(id);
            _oldNotifications[id] = result;
        }

        /// <summary>
        /// Removes the cache entry only when it belongs to the same area; an entry for another area
        /// is left in place. Removal only drops the cache reference.
        /// </summary>
        public static void RemoveInstanceById(string id, EUserNotificationTargetArea targetArea)
        {
            if (!string.IsNullOrWhiteSpace(id))
            {
                if (_oldNotifications.ContainsKey(id) && _oldNotifications[id].TargetArea == targetArea)
                {
                    _oldNotifications.Remove(id);
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// After clearing, OnShowUserNotification ignores every notification until an ID is added
        /// again; the queue and the current notification are left as they are.
        /// </summary>
        public void ResetTargetIDs()
        {
            _targetIDs.Clear();
        }


        /// <summary>
        /// Checks if the notification helper is targetet at notifications with the given id.
        /// </summary>
        /// <param name="id">The id to check.</param>
        /// <returns>True if the notifications helper is targeted at notifications with the given id.</returns>
        public bool IsTargetedAtID(string id)
        {
            return _targetIDs.Contains(id);
        }

        /// <summary>
        /// Confirms the notification currently being processed if there is one.
        /// </summary>
        public bool ConfirmCurrentNotification()
        {
            // Returns false when nothing is current. Otherwise the current notification is
            // answered with a plain OK and the next waiting one is promoted; the dialog's OK
            // command calls this.
            if (!IsCurrentNotificationActive)
            {
                return false;
            }

            bool result = ConfirmNotification(CurrentNotificationEventArgs, false);

            ProcessNextEventArgsQueueItem();

            return result;
        }

        /// <summary>
        /// Deletes all previous added targetIDs and adds the given one.
        /// </summary>
        /// <param name="targetID">The new targetID.</param>
        public void SetTargetID(string targetID)
        {
            // Replaces the whole set. A null or empty id leaves the helper with no IDs, which
            // mutes it like ResetTargetIDs.
            _targetIDs.Clear();

            if(!string.IsNullOrEmpty(targetID))
            {
                AddTargetID(targetID);
            }
        }

        /// <summary>
        /// Add the given targetID to all notifications this helper should work on.
        /// </summary>
        /// <param name="targetID">Target id specific for a notification.</param>
        public void AddTargetID(string targetID)
        {
            if (string.IsNullOrEmpty(targetID))
            {
                return;
            }
            if (_targetIDs.Contains(targetID))
            {
                return;
            }
                
            _targetIDs.Add(targetID);

            // Replays each notification the manager returns for this id through the normal
            // filtering in OnShowUserNotification, so ones sent before the helper listened to the
            // id can still be shown. A duplicate id returns above and replays nothing.
            foreach (var args in SiCUserNotificationManager.Instance.GetAsyncNotificationsForTargetID(targetID))
            {
                OnShowUserNotification(SiCUserNotificationManager.Instance, args);
            }
        }

        /// <summary>
        /// Remove the given targetID from the notifications this helper should work on.
        /// </summary>
        /// <param name="targetID">Target id specific for a notification.</param>
        public void RemoveTargetID(string targetID)
        {
            if (string.IsNullOrEmpty(targetID))
            {
                return;
            }
                
            if (_targetIDs.Contains(targetID))
            {
                _targetIDs.Remove(targetID);
            }
        }


        /// <summary>
        /// Add a callback Delegate for a subsystem switch
        /// </summary>
        /// <param name="dgBeforeSubSystemSwitch">callback Delegate function</param>
        public void AddBeforeSubSystemSwitchDelegate(SiCShowUserNotificationEventArgs.CallBeforeSubSystemSwitchDelegate dgBeforeSubSystemSwitch)
        {
            if (dgBeforeSubSystemSwitch != null)
            {
                _beforeSubSystemSwitchDelegateList.Add(dgBeforeSubSystemSwitch);
            }
        }

        /// <summary>
        /// Remove a callback Delegate for a subsystem switch
        /// </summary>
        /// <param name="dgBeforeSubSystemSwitch">callback Delegate function</param>
        public void RemoveBeforeSubSystemSwitchDelegate(SiCShowUserNotificationEventArgs.CallBeforeSubSystemSwitchDelegate dgBeforeSubSystemSwitch)
        {
            // List.Remove drops only the first matching entry and does nothing when the delegate
            // is not listed.
            _beforeSubSystemSwitchDelegateList.Remove(dgBeforeSubSystemSwitch);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Entry point for notifications, called with the manager as sender. After filtering, a
        /// GUI-thread call is answered at once and never queued, a Reset goes to
        /// ProcessResetNotification, and anything else either replaces the current notification or
        /// joins the queue; afterwards the queue gets a chance to promote its next item.
        /// </summary>
        internal void OnShowUserNotification(object sender, SiCShowUserNotificationEventArgs args)
        {
            var notificationManager = (SiCUserNotificationManager) sender;

            try
            {
                // a) if there are no TargetID, this helper does not feel responsible for managing any notification

                // d) if this helper is responsible for different target area
                if (_targetIDs.Count == 0 || TargetArea == EUserNotificationTargetArea.None || args.Data.eTargetArea != _targetArea)
                {
                    return;
                }
            }
            catch(Exception)
            {
                return;
            }


            bool containsTargetID = _targetIDs.Contains(args.Data.sTargetID);

            // A Reset with an empty target ID is accepted even without a matching ID and acts on
            // the whole helper.
            if(args.Data.eType == EUserNotificationType.Reset)
            {
                if(containsTargetID || args.Data.sTargetID.Length == 0)
                {
                    if (args.GuiThreadContext)
                    {
                        args.Data.eResult = EUserNotificationResult.ResultReset;
                        args.Handled = true;
                    }
                    else
                    {
                        ProcessResetNotification(args);    
                    }
                    
                }
            } else
            {
                // Besides matching IDs, a milling-error sound is also taken by every helper that
                // passed the area filter while the current subsystem is Sidexis.
                if (containsTargetID ||
                    (SiCSubsystemManager.Instance.CurrentSubSystem == ESubsystemMap.Sub_Sidexis &&
                     args.Data.eSound == EUserNotificationSound.SoundMillingError))
                {
                    // Send OK response direct back to caller if User was at Sidexis and we should show a Sidexis Error message
                    if (args.GuiThreadContext) // we answer for all GUI context calls
                    {
                        // Auto-confirmable notifications answer ResultOkAutoConfirm, all others
                        // ResultOk.
                        args.Data.eResult = args.IsPreparedForAutoConfirmation
                            ? EUserNotificationResult.ResultOkAutoConfirm
                            : EUserNotificationResult.ResultOk;
                        args.Handled = true;
                    }
                    else
                    {
                        // This notification has higher prio and should interrupt the current one.
                        if (IsCurrentNotificationActive &&
                            CurrentNotificationEventArgs.Data.eType > args.Data.eType)
                        {
                            CurrentNotificationEventArgs.Displayed = false;
                            // Detached before AddEventArgsQueueItem attaches the handler again, so
                            // the re-queued notification keeps a single subscription.
                            CurrentNotificationEventArgs.RaisedEvent -= OnEventArgRaised;
                            AddEventArgsQueueItem(CurrentNotificationEventArgs); //Add current notification again to the event list
                            // The interrupting notification bypasses AddEventArgsQueueItem, so it
                            // gets the raise handler here but no auto-confirm timer.
                            args.RaisedEvent += OnEventArgRaised;
                            args.WaitForEvents = true;
                            CurrentNotificationEventArgs = args;
                        }
                        else
                        {
                            AddEventArgsQueueItem(args); 
                        }
                    }
                }
            }            

            // Returns at once while a notification is current, so it only promotes something when
            // the current slot is empty, for example after a reset.
            ProcessNextEventArgsQueueItem();
        }

        /// <summary>
        /// Answers args with ResultOk, or ResultOkAutoConfirm when bTimeout is set, and always
        /// returns true. It never promotes the next queue item; callers call
        /// ProcessNextEventArgsQueueItem afterwards.
        /// </summary>
        protected bool ConfirmNotification(SiCShowUserNotificationEventArgs args, bool bTimeout)
        {
            if (args.IsAutoConfirmTimerRunning)
            {
                args.StopAutoConfirmTimer();
            }
            if (IsCurrentNotificationActive && CurrentNotificationEventArgs == args)
            {
                var currentEventArgs = CurrentNotificationEventArgs;
                string notificationId = currentEventArgs.Data.sNotificationID;
                // Cleared before raising, which closes the dialog and notifies observers. If
                // raising leads to OnEventArgRaised for this args, that handler finds nothing
                // current and returns.
                CurrentNotificationEventArgs = null;

                if (!currentEventArgs.IsRaised())
                {
                    currentEventArgs.Data.eResult = bTimeout ? EUserNotificationResult.ResultOkAutoConfirm : EUserNotificationResult.ResultOk;
                    currentEventArgs.BeforeSubSystemSwitchDelegateList = _beforeSubSystemSwitchDelegateList;
                    currentEventArgs.RaiseConfirm();
                }

                // Queued notifications with the same notification ID (ordinal, case-sensitive
                // comparison) are answered the same way but stay queued;
                // ProcessNextEventArgsQueueItem drops entries that report as raised. Empty or
                // ignore-marked IDs never group notifications.
                if (!string.IsNullOrEmpty(notificationId) && !SiSStringTemplates.IsIgnore(notificationId))
                {
                    foreach (SiCShowUserNotificationEventArgs echoedArgs in _notificationEventArgsQueue)
                    {
                        if (!string.IsNullOrEmpty(echoedArgs.Data.sNotificationID) &&
                            !SiSStringTemplates.IsIgnore(echoedArgs.Data.sNotificationID) &&
                            notificationId.Equals(echoedArgs.Data.sNotificationID) &&
                            !echoedArgs.IsRaised())
                        {
                            echoedArgs.Data.eResult = bTimeout ? EUserNotificationResult.ResultOkAutoConfirm : EUserNotificationResult.ResultOk;
                            echoedArgs.RaiseConfirm();
                        }
                    }
                }
            }
            else
            {
                // When args is not current, the queue is rebuilt without it, keeping the others in
                // order, and args is answered unless already raised. If args is in neither place,
                // only the rebuild happens.
                var newNotificationEventArgsQueue = new Queue<SiCShowUserNotificationEventArgs>();
                foreach (var eventArgse in _notificationEventArgsQueue)
                {
                    if (eventArgse != args)
                    {
                        newNotificationEventArgsQueue.Enqueue(eventArgse);
                    }
                    else
                    {
                        if (!eventArgse.IsRaised())
                        {
                            eventArgse.Data.eResult = bTimeout ? EUserNotificationResult.ResultOkAutoConfirm : EUserNotificationResult.ResultOk;
                            eventArgse.BeforeSubSystemSwitchDelegateList = _beforeSubSystemSwitchDelegateList;
                            eventArgse.RaiseConfirm();
                        }
                    }
                }
                _notificationEventArgsQueue = newNotificationEventArgsQueue;
            }

            return true;
        }

        /// <summary>
        /// Returns false for anything but a Reset. The reset request itself is answered ResultReset
        /// first, then the current and the matching queued notifications. Stopping their
        /// auto-confirm timers keeps a later timeout from confirming a notification that was
        /// already reset.
        /// </summary>
        protected bool ProcessResetNotification(SiCShowUserNotificationEventArgs args)
        {
            if(args.Data.eType != EUserNotificationType.Reset)
            {
                return false;
            }

            args.WaitForEvents = true;
            args.Data.eResult = EUserNotificationResult.ResultReset;
            args.RaiseReset();

            // The current notification is cleared whenever one exists, but answered only when the
            // reset has no target ID or carries the same call GUID. String.CompareTo is a
            // culture-sensitive comparison, used here as an equality test.
            if(IsCurrentNotificationActive && CurrentNotificationEventArgs != null)
            {
                var currentEventArgs = CurrentNotificationEventArgs;
                CurrentNotificationEventArgs = null;

                if (args.Data.sTargetID.Length == 0 || currentEventArgs.Data.sCallGUID.CompareTo(args.Data.sCallGUID) == 0)
                {
                    if (currentEventArgs.IsAutoConfirmTimerRunning)
                    {
                        currentEventArgs.StopAutoConfirmTimer();
                    }

                    if (!currentEventArgs.IsRaised())
                    {
                        currentEventArgs.Data.eResult = EUserNotificationResult.ResultReset;
                        currentEventArgs.RaiseReset();
                    }
                }
            }

            // An empty target id answers every queued item with ResultReset and clears the whole
            // queue. A non-empty id with an empty call GUID leaves the queue as it is.
            if(args.Data.sTargetID.Length == 0 )
            {
                foreach (var queuedArgs in _notificationEventArgsQueue)
                {
                    if (queuedArgs.IsAutoConfirmTimerRunning)
                    {
                        queuedArgs.StopAutoConfirmTimer();
                    }

                    if (!queuedArgs.IsRaised())
                    {
                        queuedArgs.Data.eResult = EUserNotificationResult.ResultReset;
                        queuedArgs.RaiseReset();
                    }
                }
                _notificationEventArgsQueue.Clear();
            }
            else if (args.Data.sCallGUID.Length > 0)
            {
                // Example: queue [A(g1), B(g2), C(g1)] and reset GUID g1 leave [B]; A and C are
                // answered ResultReset.
                var newNotificationEventArgsQueue = new Queue<SiCShowUserNotificationEventArgs>();
                foreach (var eventArgse in _notificationEventArgsQueue)
                {
                    if (eventArgse.Data.sCallGUID.CompareTo(args.Data.sCallGUID) != 0)
                    {
                        newNotificationEventArgsQueue.Enqueue(eventArgse);
                    }
                    else
                    {
                        if (eventArgse.IsAutoConfirmTimerRunning)
                        {
                            eventArgse.StopAutoConfirmTimer();
                        }

                        if (!eventArgse.IsRaised())
                        {
                            eventArgse.Data.eResult = EUserNotificationResult.ResultReset;
                            eventArgse.RaiseReset();
                        }
                    }                   
                }
                _notificationEventArgsQueue = newNotificationEventArgsQueue;
            }            

            return true;
        }

        protected void OnEventArgRaised(object sender, SiCShowUserNotificationEventArgs args)
        {
            // One-shot: the handler detaches itself first. Only the current notification being
            // raised elsewhere clears it and promotes the next one; a raised queued entry stays
            // until ProcessNextEventArgsQueueItem drops it.
            args.RaisedEvent -= OnEventArgRaised;

            if (!IsCurrentNotificationActive)
            {
                return;
            }

            if (args == CurrentNotificationEventArgs && args.IsRaised())
            {
                CurrentNotificationEventArgs = null;
                ProcessNextEventArgsQueueItem();
            }
        }

        protected void OnEventArgConfirmationTimeout(object sender, SiCShowUserNotificationEventArgs args)
        {
            // Ignored once the timer is stopped, for example by opening the dialog, a manual
            // confirm or a reset, so a late timeout cannot answer the notification a second time.
            if (args.IsAutoConfirmTimerRunning)
            {
                ConfirmNotification(args, true);
                ProcessNextEventArgsQueueItem();
            }
        }

        /// <summary>
        /// Each queued notification gets the raise handler and, when auto-confirmable, a running
        /// timer already while waiting, so a timeout can confirm it before it is ever shown. Always
        /// returns true.
        /// </summary>
        protected bool AddEventArgsQueueItem(SiCShowUserNotificationEventArgs args)
        {
            args.WaitForEvents = true;
            args.RaisedEvent += OnEventArgRaised;

            if (args.IsPreparedForAutoConfirmation)
            {
                args.AutoConfirmTimeoutEvent += OnEventArgConfirmationTimeout;
                args.StartAutoConfirmTimer();
            }

           _notificationEventArgsQueue.Enqueue(args);
            return true;
        }

        /// <summary>
        /// Returns false when a notification is current or the queue holds nothing usable; raised
        /// entries are dropped on the way. Example: queue [A raised, B, C] drops A, makes B current
        /// with its sound and NotificationChangedEvent, and leaves [C].
        /// </summary>
        protected bool ProcessNextEventArgsQueueItem()
        {
            if (IsCurrentNotificationActive)
            {
                return false;
            }

            while(_notificationEventArgsQueue.Count > 0)
            {
                var queueItem = _notificationEventArgsQueue.Dequeue();
                // if the queued notification is
                // not raised yet we can use it
                if(!queueItem.IsRaised())
                {
                    CurrentNotificationEventArgs = queueItem;
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Helper methods

        protected void RaiseNotificationChangedEvent()
        {
            // Copying the delegate to a local keeps a concurrent unsubscribe from nulling it
            // between the check and the call. Observers receive the current args, which is null
            // after a notification ended.
            NotificationChangedEventHandler notificationChanged = NotificationChangedEvent;
            if (notificationChanged != null)
            {
                notificationChanged(this, CurrentNotificationEventArgs);
            }
        }

        #endregion

        /// <summary>
        /// Builds the dialog for one notification: a text item with the confirm tooltip and a type
        /// icon, and a button whose OK confirms and whose Cancel hides. The model joins
        /// SiCStepMenuManager on construction and leaves it on Dispose.
        /// </summary>
        private class StepMenuWrapper : IDisposable
        {
            private readonly SiCUserNotificationHelper _helper;
            private readonly SiCShowUserNotificationEventArgs _args;
            private SiCStepMenuModel _model;
            private SiCStepMenuItemProxy<SiEMenuItemFunction> _item;

            public StepMenuWrapper(SiCUserNotificationHelper helper, SiCShowUserNotificationEventArgs args)
            {
                _helper = helper;
                _args = args;

                CreateStepMenu();
            }

            private void CreateStepMenu()
            {
                // The menu is keyed by the notification's target ID under the
                // Miscellaneous/ProgAssist target and shown with Notify priority.
                var key = new SiCMenuKey(SiEMenuTarget.Miscellaneous, SiEMenuTargetKind.ProgAssist, _args.Data.sTargetID);

                _model = new SiCStepMenuModel { GuiElementKey = new SiCStepMenuPositionKey(key), Priority = SiEStepMenuPriorities.Notify };
                var notificationData = _args.Data;

                var text = new SiCStepMenuItemProxy<SiEMenuItemFunction>(SiEMenuItemFunction.MenuFunction_Button25Foreground, SiEMenuItemFunction.NoMenuFunction, SiEStatebarStates.SiSBOff)
                {
                    IsStatebarVisible = false,
                    Group = "Text",
                };
                string iconResourceKey, flatIconResouceKey, flatIconForegroundKey;
                // Only ERROR, WARNING, INFORMATION and QUESTION get icon keys; any other type
                // leaves ExData unset and the text shows without an icon.
                switch (notificationData.eType)
                {
                    case EUserNotificationType.ERROR:
                        iconResourceKey = "IDI_ExclamnationRed45";
                        flatIconResouceKey = "AddonExclamationRed";
                        flatIconForegroundKey = "Status_Error";
                        break;
                    case EUserNotificationType.WARNING:
                        iconResourceKey = "IDI_ExclamnationYellow45";
                        flatIconResouceKey = "StatusWarning";
                        flatIconForegroundKey = "Status_Warning";
                        break;
                    case EUserNotificationType.INFORMATION:
                        iconResourceKey = "IDI_SymbolInfo45";
                        flatIconResouceKey = "AddonSymbolInfo";
                        flatIconForegroundKey = "Status_Info";
                        break;
                    case EUserNotificationType.QUESTION:
                        iconResourceKey = "IDI_SymbolQuestion45";
                        flatIconResouceKey = "AddonQuestion";
                        flatIconForegroundKey = "Status_Question";
                        break;
                    default:
                        iconResourceKey = flatIconResouceKey = flatIconForegroundKey = null;
                        break;
                }

                if (iconResourceKey != null)
                {
                    // ExpandoObject implements IDictionary<string, object>, so the item's dynamic
                    // data can be filled by key; the three keys are always set together.
                    IDictionary<string, object> exData = text.ExData = new System.Dynamic.ExpandoObject();
                    exData["IconResourceKey"] = iconResourceKey;
                    exData["FlatIconResourceKey"] = flatIconResouceKey;
                    exData["FlatIconForegroundKey"] = flatIconForegroundKey;
                }

                text.Data = notificationData.sConfirmTooltip;
                _model.Items.Add(text);

                // Cancel shows the translated ignore label; both commands call back into the
                // owning helper through this wrapper.
                var button = new SiCStepMenuItemProxy<SiEMenuItemFunction>(SiEMenuItemFunction.MenuFunction_Button3, SiEMenuItemFunction.NoMenuFunction, SiEStatebarStates.SiSBOff)
                {
                    IsStatebarVisible = false,
                    ConfirmCancelText = SiCLanguageManager.TranslateString("IDS_Button_Ignore", ""),
                    OkCommand = new Command(this, true),
                    CancelCommand = new Command(this, false),
                    Group = "Confirm"
                };
                _model.Items.Add(button);
                _item = button;

                // Registered during construction, so the first show of the dialog needs no
                // separate registration.
                RegisterContextBarOptions();

                SiCStepMenuManager.Instance.StepMenus.Add(_model);
            }

            public SiCStepMenuModel StepMenu
            {
                get { return _model; }
            }

            public void Dispose()
            {
                // A second call does nothing because _model is nulled; afterwards StepMenu returns
                // null.
                if (_model != null)
                {
                    UnregisterContextBarOptions();
                    SiCStepMenuManager.Instance.StepMenus.Remove(_model);
                    _model = null;
                }
            }

            public void RegisterContextBarOptions()
            {
                if (_item != null)
                {
                    SiCContextBarManager.Instance.RegisterOption(SiEMenuItemFunction.ConfirmOkay, _item.OkCommand);
                    SiCContextBarManager.Instance.RegisterOption(SiEMenuItemFunction.Cancel, _item.CancelCommand);
                }
            }

            public void UnregisterContextBarOptions()
            {
                if (_item != null)
                {
                    SiCContextBarManager.Instance.UnregisterOption(SiEMenuItemFunction.ConfirmOkay, _item.OkCommand);
                    SiCContextBarManager.Instance.UnregisterOption(SiEMenuItemFunction.Cancel, _item.CancelCommand);
                }
            }

            #region [class Command]

            /// <summary>
            /// CanExecute is always true, so CanExecuteChanged has nothing to report and its
            /// accessors ignore subscribers. OK confirms whatever is current on the helper, which
            /// is this wrapper's notification since the wrapper is disposed when the current one
            /// changes; Cancel only hides the dialog and leaves the notification pending.
            /// </summary>
            private class Command : System.Windows.Input.ICommand
            {
                private readonly StepMenuWrapper _wrapper;
                private readonly bool _isOk;

                public Command(StepMenuWrapper wrapper, bool isOk)
                {
                    _wrapper = wrapper;
                    _isOk = isOk;
                }

                public void Execute(object parameter)
                {
                    if (_isOk)
                    {
                        _wrapper._helper.ConfirmCurrentNotification();
                    }
                    else
                    {
                        _wrapper._helper.CurrentNotificationDialogVisible = false;
                    }
                }

                public bool CanExecute(object parameter)
                {
                    return true;
                }

                public event EventHandler CanExecuteChanged
                {
                    add { }
                    remove { }
                }
            }

            #endregion
        }
    }
}
