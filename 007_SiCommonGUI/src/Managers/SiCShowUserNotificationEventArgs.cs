/*
 * Carries one user notification and tracks whether it ends confirmed or reset, using two
 * manual-reset wait handles. RaiseConfirm or RaiseReset sets one handle, stops any auto-confirm
 * timer and raises RaisedEvent. A worker thread can block in WaitForConfirmation or poll with
 * TryWaitForConfirmation until either handle is set, but never on the dispatcher thread. When the
 * data asks for it, a one-shot timer raises AutoConfirmTimeoutEvent on the dispatcher thread once
 * the timeout has passed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Timers;

using FenraNo;
using VelleVan.Consts;

namespace SiCommonGUI.Managers;

public class SiCShowUserNotificationEventArgs : SiCHandledEventArgs
{
  public delegate void CallBeforeSubSystemSwitchDelegate(SiSUserNotificationData data);

  public delegate void CallAfterSubSystemSwitchDelegate(SiSUserNotificationData data);

  public List<CallBeforeSubSystemSwitchDelegate> BeforeSubSystemSwitchDelegateList { get; set; }


  private CallAfterSubSystemSwitchDelegate callAfterSubSystemSwitch;

  public CallAfterSubSystemSwitchDelegate CallAfterSubSystemSwitch
  {
    get { return callAfterSubSystemSwitch; }
    set { callAfterSubSystemSwitch = value; }
  }

  protected System.Timers.Timer AutoConfirmTimer;

  /// <summary>
  /// Shows only that a timer object exists, not that it is still counting. After a one-shot timer
  /// has fired it stays non-null, so a second start is refused until StopAutoConfirmTimer runs.
  /// </summary>
  public bool IsAutoConfirmTimerRunning
  {
    get { return AutoConfirmTimer != null; }
  }
  
  public bool IsPreparedForAutoConfirmation
  {
    // Both the auto-confirm flag bit and a non-zero timeout are needed. The timeout becomes the
    // timer interval in milliseconds, so 3000 waits three seconds.
    get {
      return
        ((Data.eFlags & (uint)SiEUserNotificationFlags.eUSERNOTIFICATION_FLAG_AUTO_CONFIRM) ==
         (uint)SiEUserNotificationFlags.eUSERNOTIFICATION_FLAG_AUTO_CONFIRM)
        && (Data.uiAutoConfirmTimeout != 0);
    } 
  }

  public bool StartAutoConfirmTimer()
  {
    if (this.IsAutoConfirmTimerRunning || !this.IsPreparedForAutoConfirmation)
    {
      return false;
    }

    AutoConfirmTimer = new System.Timers.Timer(Data.uiAutoConfirmTimeout);
    // AutoReset false makes the timer fire once per start.
    AutoConfirmTimer.AutoReset = false;
    AutoConfirmTimer.Elapsed += OnAutoConfirmElapsed;
    AutoConfirmTimer.Start();

    return true;
  }

  public void StopAutoConfirmTimer()
  {
    if (AutoConfirmTimer == null)
    {
      return;
    }

    AutoConfirmTimer.Stop();
    AutoConfirmTimer = null;
  }

  protected void OnAutoConfirmElapsed(object sender, ElapsedEventArgs args)
  {
    if (Application.Current != null)
    {
      // Elapsed runs on a pool thread, so Invoke runs the event synchronously on the UI thread.
      // With no Application the timeout is dropped.
      Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => { this.RaiseAutoConfirmTimeoutEvent(); }));
    }
  }

  public delegate void AutoConfirmTimeoutEventHandler(object sender, SiCShowUserNotificationEventArgs args);

  public event AutoConfirmTimeoutEventHandler AutoConfirmTimeoutEvent;

  protected void RaiseAutoConfirmTimeoutEvent()
  {
    if (this.AutoConfirmTimeoutEvent != null)
    {
      this.AutoConfirmTimeoutEvent(this, this);
    }
  }
  
  public delegate void RaisedEventHandler(object sender, SiCShowUserNotificationEventArgs args);

  public event RaisedEventHandler RaisedEvent;

  /// <summary>
  /// Stopping the timer first means a notification that is already answered does not auto-confirm
  /// later.
  /// </summary>
  protected void RaiseRaisedEvent()
  {
    this.StopAutoConfirmTimer();

    if (this.RaisedEvent != null)
    {
      this.RaisedEvent(this, this);
    }
  }

  private bool _displayed;

  public bool Displayed
  {
    get { return _displayed; }
    set { _displayed = value; }
  }

  private bool _guiThreadContext;

  public bool GuiThreadContext
  {
    get { return _guiThreadContext; }
    set { _guiThreadContext = value; }
  }

  private readonly SiSUserNotificationData _data;

  public SiSUserNotificationData Data
  {
    get { return _data; }
  }

  private bool _waitForEvents;

  public bool WaitForEvents
  {
    get
    {
      // Even when waiting was requested, the getter returns false for an object that lives in the
      // GUI thread context.
      return _waitForEvents && !_guiThreadContext;
    }
    // The OR makes the flag sticky: once true, assigning false leaves it true.
    set { _waitForEvents |= value; }
  }

  private EventWaitHandle _confirmedEvent = new EventWaitHandle(false, EventResetMode.ManualReset);

  private EventWaitHandle _resetEvent = new EventWaitHandle(false, EventResetMode.ManualReset);

  public SiCShowUserNotificationEventArgs(SiSUserNotificationData data)
  {
    _data = data;

    _confirmedEvent.Reset();
    _resetEvent.Reset();
  }

  ~SiCShowUserNotificationEventArgs()
  {
    StopAutoConfirmTimer();
  }

  public bool RaiseConfirm()
  {
    // Set reports whether the call succeeded, not whether the handle was already signaled. Each
    // call therefore raises RaisedEvent again, and the handle stays set because it is
    // manual-reset.
    if (_confirmedEvent.Set())
    {
      this.RaiseRaisedEvent();
      return true;
    }

    return false;
  }

  public bool RaiseReset()
  {
    if (_resetEvent.Set())
    {
      this.RaiseRaisedEvent();
      return true;
    }

    return false;
  }

  /// <summary>
  /// Performs a non-blocking test whether this object has been confirmed or reset.
  /// To wait for a confirmation or reset event use the method WaitForConfirmation
  /// </summary>
  public bool IsRaised()
  {
    // A zero timeout tests the state without blocking. Manual-reset handles stay signaled, so
    // repeated checks give the same answer.
    return _confirmedEvent.WaitOne(0) || _resetEvent.WaitOne(0);
  }

  /// <summary>
  /// Wait for the confirmation event.
  /// This method is to be called after the object's data have been prepared and after an eventual
  /// current request has been aborted.
  /// </summary>
  public bool WaitForConfirmation()
  {
    // Returns false at once when waiting is not enabled, or when called on the dispatcher thread,
    // so the UI thread is never blocked here.
    if (!WaitForEvents || Application.Current != null && Application.Current.Dispatcher.CheckAccess())
    {
      return false;
    }

    var handles = new[] { _confirmedEvent, _resetEvent };

    int index = WaitHandle.WaitTimeout;
    // Polls in 1 ms slices so that dispatcher shutdown can end the wait. A confirm after about 50
    // ms returns true after roughly 50 rounds, and the result does not say whether confirm or
    // reset ended it.
    while ((index = WaitHandle.WaitAny(handles, 1)) == WaitHandle.WaitTimeout)
    {
      if (Application.Current != null && (Application.Current.Dispatcher.HasShutdownStarted || Application.Current.Dispatcher.HasShutdownFinished))
        return false;
    }

    return true;
  }

  /// <summary>
  /// Try to wait for the confirmation event.
  /// This method is to be called after the object's data have been prepared and after an eventual
  /// current request has been aborted.
  /// </summary>
  public int TryWaitForConfirmation()
  {
    // Makes one 1 ms check with three results. -1 means waiting is not allowed here or the
    // dispatcher is shutting down, 0 means nothing has happened yet, and 1 means the notification
    // was confirmed or reset.
    if (!WaitForEvents || Application.Current != null && Application.Current.Dispatcher.CheckAccess())
    {
      return -1; // Can't run synchronously;
    }

    var handles = new[] { _confirmedEvent, _resetEvent };

    int index = WaitHandle.WaitAny(handles, 1);
    if (index == WaitHandle.WaitTimeout)
    {
      if (Application.Current != null)
      {
        if (Application.Current.Dispatcher.HasShutdownStarted || Application.Current.Dispatcher.HasShutdownFinished)
          return -1; // Spezial-Error-Code!
      }

      return 0;
    }

    return 1;
  }
}
