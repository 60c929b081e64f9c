/*
 * Carries one user notification's data together with the state a caller needs to wait for it to be
 * confirmed or reset. Two manual-reset wait handles record confirmation and reset. RaiseConfirm
 * and RaiseReset set those handles, stop any auto-confirm timer and raise RaisedEvent, while
 * IsRaised polls both handles. StartAutoConfirmTimer arms a one-shot timer from the data's
 * timeout, and AutoConfirmTimeoutEvent fires on the WPF dispatcher when it elapses. Worker threads
 * block in WaitForConfirmation or poll TryWaitForConfirmation, and both refuse to wait on the
 * dispatcher thread.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows;

using SiCommonGUI.MessageHandler;
using FenraNo;
using SiCommonResources_Sys.Resources;
using VelleVan.Base;
using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// EventArgs object, that holds all relevant information about the displayed user notification
    /// </summary>
    public class SiCShowUserNotificationEventArgs : FenraNo.SiCHandledEventArgs
    {
        #region delegates

        public List<CallBeforeSubSystemSwitchDelegate> BeforeSubSystemSwitchDelegateList { get; set; }

        public delegate void CallAfterSubSystemSwitchDelegate(SiSUserNotificationData data);
        private  CallAfterSubSystemSwitchDelegate callAfterSubSystemSwitch;
        public CallAfterSubSystemSwitchDelegate CallAfterSubSystemSwitch
        {
            get { return callAfterSubSystemSwitch; }
            set { callAfterSubSystemSwitch = value; }
        }

        public delegate void CallBeforeSubSystemSwitchDelegate(SiSUserNotificationData data);

        #endregion

        #region properties

        /// <summary>
        /// Property to check for active Timer
        /// </summary>
        public bool IsAutoConfirmTimerRunning
        {
            // After the one-shot timer has elapsed, this stays true until StopAutoConfirmTimer
            // clears the field, so StartAutoConfirmTimer cannot rearm it before then.
            get { return (this.AutoConfirmTimer != null); }
        }

        /// <summary>
        /// Property indicates whether the UserNotification feature AutoConfirm is enabled
        /// </summary>
        public bool IsPreparedForAutoConfirmation
        {
            // Both conditions are required: with the AUTO_CONFIRM flag set but a timeout of 0,
            // auto-confirmation stays off.
            get { return (((this.Data.eFlags & EUserNotificationFlags.SI_USER_NOTIFICATION_AUTO_CONFIRM) == EUserNotificationFlags.SI_USER_NOTIFICATION_AUTO_CONFIRM) && (this.Data.uiAutoConfirmTimeout != 0)); }
        }

        #endregion

        #region private fields

        protected Timer AutoConfirmTimer;

        private readonly SiSUserNotificationData _data;
        private bool _waitForEvents;
        private bool _guiThreadContext;
        private bool _displayed;

        #endregion

        #region function members

        /// <summary>
        /// This returns false without doing anything when a timer is already held or auto-confirm
        /// is not prepared. The timeout is passed as the System.Timers interval in milliseconds,
        /// and with AutoReset false the timer fires once.
        /// </summary>
        public bool StartAutoConfirmTimer()
        {
            if (this.IsAutoConfirmTimerRunning || !this.IsPreparedForAutoConfirmation)
                return false;

            this.AutoConfirmTimer = new Timer(this.Data.uiAutoConfirmTimeout);
            this.AutoConfirmTimer.AutoReset = false;
            this.AutoConfirmTimer.Elapsed += OnAutoConfirmElapsed;
            this.AutoConfirmTimer.Start();
            return true;
        }

        /// <summary>
        /// This is safe to call repeatedly; it is a no-op when no timer is held.
        /// </summary>
        public void StopAutoConfirmTimer()
        {
            if (this.AutoConfirmTimer == null)
                return;

            this.AutoConfirmTimer.Stop();
            this.AutoConfirmTimer = null;
        }

        /// <summary>
        /// Elapsed runs on a thread-pool thread, so the event is marshalled with a synchronous
        /// Invoke to the UI thread. The timer thread blocks until the handlers return.
        /// </summary>
        protected void OnAutoConfirmElapsed(object sender, System.Timers.ElapsedEventArgs args)
        {
            Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new Action(() => { this.RaiseAutoConfirmTimeoutEvent(); }));
        }

        #endregion

        #region events

        public delegate void AutoConfirmTimeoutEventHandler(object sender, SiCShowUserNotificationEventArgs args);
        public event AutoConfirmTimeoutEventHandler AutoConfirmTimeoutEvent;

        protected void RaiseAutoConfirmTimeoutEvent()
        {
            if (this.AutoConfirmTimeoutEvent != null)
                this.AutoConfirmTimeoutEvent(this, this);
        }

        public delegate void RaisedEventHandler(object sender, SiCShowUserNotificationEventArgs args);
        public event RaisedEventHandler RaisedEvent;

        /// <summary>
        /// The timer is stopped first, so a manual confirm or reset cancels a pending
        /// auto-confirmation.
        /// </summary>
        protected void RaiseRaisedEvent()
        {
            this.StopAutoConfirmTimer();

            if (this.RaisedEvent != null)
                this.RaisedEvent(this, this);
        }

        #endregion

        /// <summary>
        /// These handles are ManualReset: once set, they stay set, so IsRaised and every waiter
        /// keep seeing the result.
        /// </summary>
        private System.Threading.EventWaitHandle _confirmedEvent = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset);
        private System.Threading.EventWaitHandle _resetEvent = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset);
        public bool Displayed
        {
            get { return this._displayed; }
            set { this._displayed = value; }
        }

        public bool GuiThreadContext
        {
            get { return this._guiThreadContext; }
            set { this._guiThreadContext = value; }
        }

        public SiSUserNotificationData Data
        {
            get { return this._data; }
        }

        public bool WaitForEvents
        {
            get { return this._waitForEvents && !this._guiThreadContext; }
            // The setter uses OR-assignment, so once the value is true, assigning false has no
            // effect. The getter still reports false whenever GuiThreadContext is true.
            set { this._waitForEvents |= value; }

        }

        public SiCShowUserNotificationEventArgs(SiSUserNotificationData data)
            : base()
        {
            _data = data;
            _confirmedEvent.Reset();
            _resetEvent.Reset();
        }

        ~SiCShowUserNotificationEventArgs()
        {
            StopAutoConfirmTimer();
        }

        /// <summary>
        /// Set reports whether setting the handle succeeded, not whether it was already set. A
        /// second call therefore also returns true and raises RaisedEvent again.
        /// </summary>
        public bool RaiseConfirm()
        {
            if (this._confirmedEvent.Set())
            {
                this.RaiseRaisedEvent();
                return true;
            }
            else
                return false;
        }

        public bool RaiseReset()
        {
            if (this._resetEvent.Set())
            {
                RaiseRaisedEvent();
                return true;
            }
            else
                return false;
        }

        public bool IsRaised()
        {
            // WaitOne(0) tests each handle without blocking.
            return this._confirmedEvent.WaitOne(0) || this._resetEvent.WaitOne(0);
        }

        /// <summary>
        /// The wait polls in 1 ms slices so that it can notice dispatcher shutdown and return false
        /// instead of hanging. It returns true once either handle is set, without saying which one.
        /// </summary>
        public bool WaitForConfirmation()
        {
            if (!WaitForEvents || Application.Current.Dispatcher.CheckAccess())
            {
                return false;
            }

            System.Threading.EventWaitHandle[] events = { this._confirmedEvent, this._resetEvent, };
            int index;
            while ((index = System.Threading.WaitHandle.WaitAny(events, 1)) == System.Threading.WaitHandle.WaitTimeout)
            {
                if (Application.Current.Dispatcher.HasShutdownStarted || Application.Current.Dispatcher.HasShutdownFinished)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The results are: -1 for no wait allowed or dispatcher shutting down, 0 for still pending
        /// after waiting at most 1 ms, and 1 for confirmed or reset.
        /// </summary>
        public int TryWaitForConfirmation()
        {
            // Abort on UI-thread to prevent endless waiting.
            if (!WaitForEvents || Application.Current.Dispatcher.CheckAccess())
            {
                return -1;
            }

            System.Threading.EventWaitHandle[] events = { this._confirmedEvent, this._resetEvent, };
            int index;

            index = System.Threading.WaitHandle.WaitAny(events, 1);
            if (index == System.Threading.WaitHandle.WaitTimeout)
            {
                if (Application.Current.Dispatcher.HasShutdownStarted || Application.Current.Dispatcher.HasShutdownFinished)
                    return -1;
                else
                    return 0;
            }
            return 1;
        }

        
    }
}
