/*
 * Singleton around a process-information worker. It forwards the worker's LimitReached and
 * ValueChanged events to its own subscribers, and runs the worker's DoWork on an abortable
 * background worker. It also answers the API callback for system-information values from the
 * worker's last stored values. Settings pass straight through to the worker. InitInstance creates
 * the singleton and registers the callback, and Start must be called separately to begin polling.
 * ExitInstance stops the thread, unregisters and drops the singleton, and a dispatcher timer on
 * the creating thread's dispatcher runs at LogInterval.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using FenraNo.Helper;

namespace SiCommonGUI.Managers.SystemInformation
{
  public class SiCSystemInformationManager
  {
    public delegate void SystemInformationManagerLimitReachedEventHandler(object sender, SiCSystemInformationLimitReachedEventArgs args);

    public event SystemInformationManagerLimitReachedEventHandler LimitReached;

    private void RaiseLimitReachedEvent(SiCSystemInformationLimitReachedEventArgs args)
    {
      if (LimitReached != null)
      {
        // Subscribers run on whatever thread the worker raises its event on; nothing here marshals
        // to ApplicationDispatcher.
        LimitReached(this, args);
      }
    }

    public delegate void SystemInformationManagerValueChangedEventHandler(object sender, SiCSystemInformationValueChangedEventArgs args);

    public event SystemInformationManagerValueChangedEventHandler ValueChanged;

    private void RaiseValueChangedEvent(SiCSystemInformationValueChangedEventArgs args)
    {
      if (ValueChanged != null)
      {
        ValueChanged(this, args);
      }
    }

    private void _workerObject_LimitReached(object sender, SiCSystemInformationLimitReachedEventArgs args)
    {
      RaiseLimitReachedEvent(args);
    }

    private void _workerObject_ValueChanged(object sender, SiCSystemInformationValueChangedEventArgs args)
    {
      RaiseValueChangedEvent(args);
    }

    /// <summary>
    /// The dispatcher of the thread that constructed the singleton; the log timer is bound to it.
    /// </summary>
    protected Dispatcher ApplicationDispatcher { get; private set; }

    private static SiCSystemInformationManager _instance = null;

    public static SiCSystemInformationManager Instance
    {
      get
      {
        InitInstance();
        return _instance;
      }
    }

    private volatile SiCProcessInformationWorker _workerObject;
    private volatile SiCAbortableWorker _workerThread;
    private DispatcherTimer _LogoutputDispatcherTimer = null;
    private IEnumerable<string> _loggingParameterNames = new string[] { "PrivateBytes" };
    /// <summary>
    /// LogInterval backs this value and keeps the refresh interval at least this long.
    /// </summary>
    private int _logoutputTime = 1000;      // CAUTION: time in msec

    private SiCSystemInformationManager()
    {
      _workerObject = new SiCProcessInformationWorker();
      // Subscribed before any worker thread exists, so no event from the first run is missed.
      _workerObject.LimitReached += new SiCSystemInformationManager.SystemInformationManagerLimitReachedEventHandler(_workerObject_LimitReached);
      _workerObject.ValueChanged += new SiCSystemInformationManager.SystemInformationManagerValueChangedEventHandler(_workerObject_ValueChanged);

      ApplicationDispatcher = Dispatcher.CurrentDispatcher;
    }

    public static void InitInstance()
    {
      if (_instance == null)
      {
        _instance = new SiCSystemInformationManager();
        _instance.Register();
      }
    }

    /// <summary>
    /// Stops the thread, then unregisters the callback; a later Instance access builds a fresh
    /// manager with a new worker.
    /// </summary>
    public static void ExitInstance()
    {
      if (_instance != null)
      {
        _instance.Stop();
        _instance.Unregister();
        _instance = null;
      }
    }

    public static bool HasInstance()
    {
      return _instance != null;
    }

    protected void Register()
    {
      VelleVan.SiCAPIUserInterfaceManager.Instance.RegisterDelegate(new VelleVan.SiCAPIGetSystemInformationManagerValueCallback.Delegate(OnGetSystemInformationManagerValue));
    }

    public void Unregister()
    {
      VelleVan.SiCAPIUserInterfaceManager.Instance.UnregisterDelegate(new VelleVan.SiCAPIGetSystemInformationManagerValueCallback.Delegate(OnGetSystemInformationManagerValue));
    }

    /// <summary>
    /// With bUpdateFirst the worker refreshes synchronously before the read; GetLastValue's success
    /// flag is ignored, and sValue gets whatever the worker writes to the out parameter.
    /// </summary>
    protected void OnGetSystemInformationManagerValue(VelleVan.Consts.SiSSystemInformationManagerData data)
    {
      if (data.bUpdateFirst == true)
      {
        UpdateNow();
      }
      GetLastValue(data.sProperty, out data.sValue);
    }

    private bool StartWorkerThread()
    {
      // A non-null thread means polling was already started, so a second Start returns false
      // instead of creating a second thread.
      if (_workerObject == null || _workerThread != null)
        return false;

      // The refresh interval is passed when the thread is created, so the value at start time is
      // the one it receives.
      _workerThread = new SiCAbortableWorker("SystemInformationManager", _workerObject.FreshIntervalMsec);
      _workerThread.WorkerSupportsCancellation = true;
      _workerThread.DoWork += new System.ComponentModel.DoWorkEventHandler(_workerObject.DoWork);
      _workerThread.RunWorkerAsync();

      return true;
    }

    private bool TerminateWorkerThread()
    {
      try
      {
        if (_workerThread == null)
          return false;

        _workerThread.CancelAsync();
        // Waits at most the refresh interval plus 100 ms, e.g. 1100 ms for 1000 ms, then disposes
        // whether or not the wait succeeded.
        _workerThread.ResetEvent.WaitOne(_workerObject.FreshIntervalMsec + 100);
        _workerThread.Dispose();
        _workerThread = null;
      }
      catch (Exception)
      {
        //if this occur, there is not much we can do
      }

      return true;
    }

    public void EnableLimitValidation(string property)
    {
      _workerObject.EnableLimitValidation(property);
    }

    public void DisableLimitValidation(string property)
    {
      _workerObject.DisableLimitValidation(property);
    }

    public void EnableValueChangeNotification(string property)
    {
      _workerObject.EnableValueChangeNotification(property);
    }

    public void DisableValueChangeNotification(string property)
    {
      _workerObject.DisableValueChangeNotification(property);
    }

    public void SetRefreshInterval(int intervalMsec)
    {
      _workerObject.FreshIntervalMsec = intervalMsec;
    }

    public int GetRefreshInterval()
    {
      return _workerObject.FreshIntervalMsec;
    }

    public void SetLowerMemoryLimit(uint limitMB)
    {
      _workerObject.LowerMemoryLimit = limitMB;
    }

    public uint GetLowerMemoryLimit()
    {
      return _workerObject.LowerMemoryLimit;
    }

    public void SetUpperMemoryLoadLimit(uint limitPercent)
    {
      // Clamps the percentage, e.g. 150 becomes 100.
      if (limitPercent > 100)
      {
        limitPercent = 100;
      }

      _workerObject.UpperMemoryLoadLimit = limitPercent;
    }

    public uint GetUpperMemoryLoadLimit()
    {
      return _workerObject.UpperMemoryLoadLimit;
    }

    public bool GetLastValue(string property, out string value)
    {
      return _workerObject.GetLastValue(property, out value);
    }

    public void UpdateNow()
    {
      _workerObject.UpdateNow();
    }

    /// <summary>
    /// Start and Stop act on the static singleton, not necessarily on this object, and return false
    /// when no singleton exists or an exception is thrown.
    /// </summary>
    public bool Start()
    {
      if (_instance == null)
        return false;

      try
      {
        return _instance.StartWorkerThread();
      }
      catch (Exception)
      {
        //if this occur, there is not much we can do
      }

      return false;
    }

    public bool Stop()
    {
      if (_instance == null)
        return false;

      try
      {
        return _instance.TerminateWorkerThread();
      }
      catch (Exception)
      {
        //if this occur, there is not much we can do
      }

      return false;
    }

    public bool IsStarted()
    {
      if (_workerObject == null || _workerThread == null)
        return false;

      // Reports the thread's IsBusy, so it is false both before Start and after Stop.
      return _workerThread.IsBusy;
    }

    public int LogInterval
    {
      get
      {
        return _logoutputTime;
      }

      // Raises the refresh interval to at least the new log interval: refresh 500 ms with a log
      // interval of 2000 ms becomes 2000 ms, while 5000 ms stays 5000 ms. Then it drops any timer
      // and creates a new one, so setting this also turns logging on.
      set
      {
        {
          _logoutputTime = value;
          if (_workerObject.FreshIntervalMsec < _logoutputTime)
            SetRefreshInterval(_logoutputTime);
          if (IsLogoutputTimerEnabled() || _LogoutputDispatcherTimer != null)
            StopLogoutputTimer();
          RestartLogoutputTimer();
        }
      }
    }

    private void RestartLogoutputTimer()
    {
      if (_LogoutputDispatcherTimer == null)
      {
        // Created lazily with the current interval at Send priority; a timer that already exists
        // keeps its old interval, which is why LogInterval discards the timer before restarting
        // it.
        _LogoutputDispatcherTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, _logoutputTime), DispatcherPriority.Send, new EventHandler(LogoutputTimer_Tick), ApplicationDispatcher);
      }
      else
      {
        _LogoutputDispatcherTimer.Stop();
      }
      _LogoutputDispatcherTimer.Start();
    }

    private void StopLogoutputTimer()
    {
      if (_LogoutputDispatcherTimer != null)
      {
        _LogoutputDispatcherTimer.Stop();
        // A new delegate for the same method and target compares equal to the subscribed one, so
        // this removes the original handler.
        _LogoutputDispatcherTimer.Tick -= new EventHandler(LogoutputTimer_Tick);
        _LogoutputDispatcherTimer = null;
      }
    }

    private bool IsLogoutputTimerEnabled()
    {
      // Without a timer, logging counts as disabled.
      bool result = false;
      if (_LogoutputDispatcherTimer != null)
        result = _LogoutputDispatcherTimer.IsEnabled;
      return result;
    }

    private void LogoutputTimer_Tick(object sender, EventArgs args)
    {
    }

    public void EnableMemoryLogging()
    {
      RestartLogoutputTimer();
    }

    public void DisableMemoryLogging()
    {
      StopLogoutputTimer();
    }

    public bool IsMemoryLoggingEnabled()
    {
      return IsLogoutputTimerEnabled();
    }

    public void SetLogParameterNames(IEnumerable<string> names)
    {
      _loggingParameterNames = names;
    }
  }
}
