/*
 * Polls a system information query once per call, keeps the latest string value of each returned
 * property, and reports what it sees through two events and the product log. Each cycle runs the
 * query under a lock. Every value then goes through a change check that updates the cache and may
 * raise ValueChanged. Memory load and available physical memory are checked against the configured
 * limits to raise LimitReached, and large moves in commit usage are logged. Both events are posted
 * to the WPF dispatcher, so handlers run on the UI thread while collection runs on the worker.
 * Per-property switches can silence either event, and while the performance probe is enabled,
 * cached memory figures are sent to it on a fixed count of cycles.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using System.ComponentModel;

using VelleVan;
using System.Globalization;

namespace SiCommonGUI.Managers.SystemInformation
{
    //*****************************************************************************
    /// <summary>
    /// The SiCProcessInformationWorker class contains the code for the processInformationWorker (BackgroundThread) to:
    /// - Check limits and raise the 'LimitReached' event 
    /// </summary>
    //*****************************************************************************
    /// \class  SiCProcessInformationWorker
    //*****************************************************************************
    public class SiCProcessInformationWorker
    {
        //---------------------------------------
        //---------------------------------------
        // Application configure data
        //---------------------------------------
        private volatile int    _freshIntervalMsec      = 1000;
        //---------------------------------------
        private volatile uint   _lowerMemoryLimit       = 800;
        /// <summary>
        /// These settings are volatile because the properties may be set from other threads while
        /// the worker reads them on each cycle; no lock guards them. The defaults mean 95 % memory
        /// load and 800 MB of available physical memory.
        /// </summary>
        private volatile uint   _upperMemoryLoadLimit   = 95;
        //---------------------------------------
        //---------------------------------------

        /// <summary>
        /// Interval in msec to read information periodically 
        /// </summary>
        public int  FreshIntervalMsec
        {
            // Values below 100 ms are rejected with ArgumentOutOfRangeException and the old
            // interval stays. Nothing in this class waits on the interval; UpdateNow uses it only
            // to work out how many calls make up about six seconds of memory probing.
            set     { if(value < 100) 
                        throw new ArgumentOutOfRangeException(); 
                      _freshIntervalMsec = value ; }
            get     { return _freshIntervalMsec;   }
        }
            
        /// <summary>
        /// The lower memory limit in MBytes
        /// </summary>
        public uint  LowerMemoryLimit
        {
            // Compared in whole megabytes against PhysicalAvailable, which is converted from
            // bytes; LimitReached fires when the available amount falls below this value.
            set     { _lowerMemoryLimit      = value ; }
            get     { return _lowerMemoryLimit;   }
        }

        /// <summary>
        /// The upper memory load limit in % 
        /// </summary>
        public uint UpperMemoryLoadLimit
        {
            // Compared against the MemoryLoad percentage; LimitReached fires only when the load is
            // strictly above this value, so with the default of 95 a load of exactly 95 does not
            // fire.
            set     { _upperMemoryLoadLimit = value ; }
            get     { return _upperMemoryLoadLimit;   }
        }
        //*****************************************************************************
        /// <summary>
        /// Constructor
        /// </summary>
        //*****************************************************************************
        public SiCProcessInformationWorker()
        {
            // load all System Information Query Classes
            _qeKernel32 = SiCSystemInformationQueryFactory.CreateSystemKernel32();
        }
        //*****************************************************************************

        //*****************************************************************************
        //*****************************************************************************
        public void DoWork(object sender, DoWorkEventArgs args)
        {
            //---------------------------------------
            UpdateNow();
            //---------------------------------------
        }

        /// <summary>
        /// Runs one collection cycle. DoWork forwards here so the worker can serve as a
        /// BackgroundWorker handler, and this method can also be called directly, which is why
        /// CollectAndValidateInfos locks the query.
        /// </summary>
        public void UpdateNow()
        {
            //---------------------------------------
            CollectAndValidateInfos();
            //---------------------------------------
            if(SiCAPIPerformanceProbe.IsMemoryProbeEnabled)
            {
                // updateRate is the number of calls that span about six seconds when calls come
                // once per interval: 1000 ms gives 6, 250 ms gives 24, the 100 ms minimum gives
                // 60, and 6000 ms or more gives 1. Integer division rounds down, so 4000 ms also
                // gives 1.
                int updateRate = _freshIntervalMsec < 6000 ? 6000 / _freshIntervalMsec : 1;
                // _cntCollect counts only cycles run while the probe is enabled, so both schedules
                // below count from the moment it was switched on.
                _cntCollect++;
                // Every fifth probe period, which is 30 calls at 1000 ms, the ManagedMemory entry
                // is refreshed.
                if((_cntCollect % ((updateRate*5)))==0)
                {
                    string managedMemRaw;
                    // Asking GetLastValue for ManagedMemory is what forces the full garbage
                    // collection and updates the cached ManagedMemory value; the call is made for
                    // that side effect.
                    GetLastValue("ManagedMemory", out managedMemRaw);
                    //---------------------------------------
                }
                // Every probe period, which is 6 calls at 1000 ms, the cached figures are sent to
                // the performance probe; on a call that is a multiple of both periods, the
                // collection above runs first.
                if((_cntCollect % updateRate)==0)
                {
                    string managedMemRaw;
                    // ManagedMemoryRaw is GC.GetTotalMemory without a forced collection, recorded
                    // at the end of every CollectAndValidateInfos.
                    GetLastValue("ManagedMemoryRaw", out managedMemRaw);
                    //---------------------------------------
                    string privateBytes;
                    // PrivateBytes is read from the cache and is present only if the kernel32
                    // query returned a value under that name.
                    GetLastValue("PrivateBytes", out privateBytes);
                    long privateValue;
                    // When a value is missing or not numeric, TryParse leaves 0, so the probe
                    // receives 0 rather than the call failing.
                    long.TryParse(privateBytes, out privateValue) ;

                    //---------------------------------------
                    long managedMemValue;
                    // The probe gets the managed heap size, plus private bytes minus managed bytes
                    // as the remaining share. For example, 500,000,000 private and 120,000,000
                    // managed bytes record 120,000,000 and 380,000,000. With private bytes
                    // missing, the second figure is negative.
                    long.TryParse(managedMemRaw, out managedMemValue) ;
                    //---------------------------------------
                    SiCAPIPerformanceProbe.InsertMemoryProbe("_Mem Log", managedMemValue, privateValue - managedMemValue);
                    //---------------------------------------
                }
            }
            //---------------------------------------
        }
        //*****************************************************************************

        //*****************************************************************************
        /// <summary>
        /// Enables the limit validation for the given property
        /// </summary>
        /// <param name="property"></param>
        //*****************************************************************************
        public void EnableLimitValidation(string property)
        {
            //-----------------------------------------
            lock(_ignoreLimitValidation)
            {
                // Remove followed by Add overwrites an existing entry, and Remove on an absent key
                // does nothing. A false entry has the same effect as no entry, because
                // CheckLimit_T treats a missing key as not ignored.
                _ignoreLimitValidation.Remove(property);
                _ignoreLimitValidation.Add(property, false);
            }
            // handle the limit checks in the work method
            //-----------------------------------------
        }
        //*****************************************************************************

        //*****************************************************************************
        /// <summary>
        /// Disables the limit validation for the given property
        /// </summary>
        /// <param name="property"></param>
        //*****************************************************************************
        public void DisableLimitValidation(string property)
        {
            //-----------------------------------------
            lock(_ignoreLimitValidation)
            {
                // A true entry makes CheckLimit_T skip the property until EnableLimitValidation
                // replaces it; this is the same lock that CheckLimit_T takes on the worker thread.
                _ignoreLimitValidation.Remove(property);
                _ignoreLimitValidation.Add(property, true);
            }
            // handle the limit checks in the work method
            //-----------------------------------------
        }
        //*****************************************************************************

        //*****************************************************************************
        /// <summary>
        /// Enables the value change notification for the given property
        /// </summary>
        /// <param name="property"></param>
        //*****************************************************************************
        public void EnableValueChangeNotification(string property)
        {
            //-----------------------------------------
            lock(_ignoreValueChangeNotification)
            {
                // False restores notification. The cached value keeps being updated while
                // notification is off, so the next change is measured against the latest value,
                // not the one from before it was disabled.
                _ignoreValueChangeNotification.Remove(property);
                _ignoreValueChangeNotification.Add(property, false);
            }
            //-----------------------------------------
        }
        //*****************************************************************************

        //*****************************************************************************
        /// <summary>
        /// Disables the value change notification for the given property
        /// </summary>
        /// <param name="property"></param>
        //*****************************************************************************
        public void DisableValueChangeNotification(string property)
        {
            //-----------------------------------------
            lock(_ignoreValueChangeNotification)
            {
                // While the entry is true, CheckValueChanged still stores each new value but
                // raises no ValueChanged for this property.
                _ignoreValueChangeNotification.Remove(property);
                _ignoreValueChangeNotification.Add(property, true);
            }
            //-----------------------------------------
        }
        //*****************************************************************************

        public event SiCSystemInformationManager.SystemInformationManagerLimitReachedEventHandler LimitReached;
        
        //*****************************************************************************
        private void RaiseLimitReachedEvent(SiCSystemInformationLimitReachedEventArgs args)
        {
            //-----------------------------------------
            if (Application.Current == null)
            {
                // Without a WPF Application there is no dispatcher to post to, so the event is
                // dropped.
                return;
            }

            // BeginInvoke queues the handler call on the UI thread and returns at once, so the
            // worker does not wait for handlers, and the subscriber check runs at dispatch time.
            // Exceptions from queuing are swallowed; exceptions thrown by handlers surface on the
            // dispatcher, not here.
            try
            {
                //---------------------------------------
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, () =>
                {
                    //------------------------------------------------
                    if (LimitReached != null)
                    {
                        // args is captured by the closure, so the handler receives the object
                        // built in CheckLimit_T.
                        LimitReached(this, args);
                    }
                    //------------------------------------------------
                });
                //---------------------------------------
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handlers run on the UI dispatcher through RaiseValueChangedEvent, queued at Normal
        /// priority in the order the changes were found.
        /// </summary>
        public event SiCSystemInformationManager.SystemInformationManagerValueChangedEventHandler ValueChanged;
        //*****************************************************************************
        private void RaiseValueChangedEvent(SiCSystemInformationValueChangedEventArgs args)
        {
            //-----------------------------------------
            if (Application.Current == null)
            {
                // Dispatch follows the same rules as RaiseLimitReachedEvent: the event is dropped
                // without an Application and is otherwise posted asynchronously.
                return;
            }
            //---------------------------------------
            try
            {
                //---------------------------------------
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, () =>
                {
                    //------------------------------------------------
                    if (ValueChanged != null)
                    {
                        ValueChanged(this, args);
                    }
                    //------------------------------------------------
                });
                //---------------------------------------
            }
            catch (Exception)
            {
            }
        }

        //*****************************************************************************
        private void CollectAndValidateInfos()
        {
            // The lock serializes the query and every check fed from it when UpdateNow runs on
            // several threads at once. checkCommittedBytes relies on it for
            // _fPercentLastNotifiedValue, which has no lock of its own.
            lock(_qeKernel32)
            {
                // When the query fails, nothing is cached or checked for this cycle, but
                // ManagedMemoryRaw below is still recorded.
                if (_qeKernel32.ProcessQuery())
                {
                    //---------------------------------------
                    Dictionary<string, string> values = _qeKernel32.GetValues();
                    //---------------------------------------
                    foreach (KeyValuePair<string, string> entry in values)
                    {
                        // Each returned value goes through the change check first, which also
                        // stores it in _lastValues; GetLastValue and the probe logging in
                        // UpdateNow read that cache.
                        CheckValueChanged(entry.Key, entry.Value);
                    }
                    //---------------------------------------
                    string value;
                    if (values.TryGetValue("MemoryLoad", out value) && (!string.IsNullOrEmpty(value)))
                    {
                        string type;
                        // type is the type name the query recorded for the property; it is only
                        // passed on in the event.
                        _qeKernel32.GetType("MemoryLoad", out type);
                        // MemoryLoad is checked as an upper limit in percent. The event is raised
                        // on every cycle while the load stays above the limit, since CheckLimit_T
                        // keeps no state between calls.
                        CheckLimit_T<ulong>("MemoryLoad", type, "%", ulong.Parse(value), _upperMemoryLoadLimit, true);
                    }
                    //---------------------------------------
                    if (values.TryGetValue("PhysicalAvailable", out value) && (!string.IsNullOrEmpty(value)))
                    {
                        string type;
                        _qeKernel32.GetType("PhysicalAvailable", out type);
                        // Bytes become whole megabytes by integer division before the lower-limit
                        // check. 838,860,800 bytes is 800 MB and passes the default limit of 800,
                        // while 838,860,799 bytes becomes 799 MB and raises LimitReached.
                        CheckLimit_T<ulong>("PhysicalAvailable", type, "MB", ulong.Parse(value) / (1024 * 1024), _lowerMemoryLimit, false);
                    }
                    //---------------------------------------
                    checkCommittedBytes(values);
                    //---------------------------------------
                }
            }
            //---------------------------------------
            CheckValueChanged("ManagedMemoryRaw", GC.GetTotalMemory(false).ToString());
            //---------------------------------------
        }

        //*****************************************************************************
        private void checkCommittedBytes(Dictionary<string, string> dict)
        {
            //-----------------------------------------
            string value;
            // Commit usage is logged rather than raised as an event. -1 marks a total that is
            // missing or empty, and the ratio is computed only when both totals are positive,
            // which also rules out division by zero.
            long commitTotal    = -1;
            long physicalTotal  = -1;
            //-----------------------------------------
            if (dict.TryGetValue("CommitTotal", out value) && (!string.IsNullOrEmpty(value)))
            {
                commitTotal = long.Parse(value);
            }
            //-----------------------------------------
            if (dict.TryGetValue("PhysicalTotal", out value) && (!string.IsNullOrEmpty(value)))
            {
                physicalTotal = long.Parse(value);
            }
            //-----------------------------------------
            if(commitTotal > 0 && physicalTotal > 0)
            {
                // Usage is committed memory as a percentage of physical RAM. It can exceed 100
                // because committed memory is not bounded by RAM: 12 GB committed on 8 GB of RAM
                // gives 150.
                double percent = (100d * commitTotal);
                percent  /= physicalTotal;
                // A log entry is considered only while usage is above 80 % or was above 80 % at
                // the last entry, so a drop back below 80 is reported once.
                if( (percent > 80) || (_fPercentLastNotifiedValue > 80))
                {
                    // An entry needs a move of more than 10 points from the last logged value.
                    // Starting from 0, a reading of 85 logs and becomes the reference; 92 does not
                    // log; 96 logs; a fall to 70 logs as 'normal'. After that, since both 70 and
                    // the new reference are at most 80, further values up to 80 log nothing.
                    bool rising = (percent > (_fPercentLastNotifiedValue + 10));
                    bool falling = (percent < (_fPercentLastNotifiedValue - 10));
                    if(rising || falling)
                    {
                        long commitLimit = -1;
                        long privateBytes = -1;
                        // CommitLimit and PrivateBytes appear only in the log text, where -1 means
                        // the query did not supply them.
                        if (dict.TryGetValue("CommitLimit", out value) && (!string.IsNullOrEmpty(value)))
                        {
                            commitLimit = long.Parse(value);
                        }
                        //-----------------------------------------
                        if (dict.TryGetValue("PrivateBytes", out value) && (!string.IsNullOrEmpty(value)))
                        {
                            privateBytes = long.Parse(value);
                        }
                        //-----------------------------------------
                        string sUsg = (percent > 140) ? "extreme high" : ((percent > 100) ? "very high" : ((percent > 80) ? "high" : "normal"));
                        // Above 100 % the entry is an error; otherwise it is a warning, including
                        // the 'normal' entry written on the way down. The wording steps at 80, 100
                        // and 140 %.
                        FenraNo.Diagnostics.SiELogLevel eLevel = (percent > 100) ? FenraNo.Diagnostics.SiELogLevel.Error : FenraNo.Diagnostics.SiELogLevel.Warning;
                        {
                            // Invariant culture keeps the decimal point a dot whatever the UI
                            // culture, for example 85.3.
                            string sPercent = percent.ToString("F1", CultureInfo.InvariantCulture);
                            string text = string.Format("CommitUsage={0}, Total-RAM={1}, Commit={2}, CommitLimit={3}, Usage={4}, PrivateBytes={5}", sUsg, physicalTotal, commitTotal, commitLimit, sPercent, privateBytes);
                            string productLoggerName = FenraNo.Diagnostics.SiCLogger.ProductLoggerName;
                            FenraNo.Diagnostics.SiCLogger.LogWithLoggerName(eLevel, productLoggerName, text, null, null, 0);
                        }
                        // The reference moves only when an entry is written, so changes totalling
                        // 10 points or less from the last entry never log.
                        _fPercentLastNotifiedValue = percent;
                    }
                }
            }
        }

        //*****************************************************************************
        private void CheckLimit_T<T>(string property, string typename, string unit, T value, T Limit, bool isUpper) where T : IComparable
        {
            //---------------------------------------
            if (LimitReached == null)
            {
                // With no LimitReached subscriber, no check is done at all; a subscriber added
                // later is served from the next cycle.
                return;
            }
            //---------------------------------------
            try
            {
                //---------------------------------------
                bool ignore = false;
                //---------------------------------------
                lock (_ignoreLimitValidation)
                {
                    // TryGetValue sets ignore to false when the property has no entry, so
                    // validation is on by default. Any exception in the check is swallowed, so a
                    // failing check never stops the cycle.
                    _ignoreLimitValidation.TryGetValue(property, out ignore);
                }
                //---------------------------------------
                if (!ignore)
                {
                    //---------------------------------------
                    int result = value.CompareTo(Limit);
                    //---------------------------------------
                    if (isUpper ? result > 0 : result < 0)
                    {
                        // isUpper picks the direction: an upper limit fires when the value is
                        // greater than Limit, a lower limit when it is smaller. Equality never
                        // fires.
                        SiCSystemInformationLimitReachedEventArgs args = new SiCSystemInformationLimitReachedEventArgs();
                        {
                            //---------------------------------------
                            args.property = property;
                            // The value and the limit travel as strings taken from ToString, so
                            // ulong values appear as plain integers.
                            args.value = value.ToString();
                            args.type = typename;
                            args.unit = unit;
                            args.limitValue = Limit.ToString();
                            args.limitType = (isUpper ? SiCSystemInformationLimitReachedEventArgs.LimitType.UpperLimit : SiCSystemInformationLimitReachedEventArgs.LimitType.LowerLimit);
                        }
                        //---------------------------------------
                        RaiseLimitReachedEvent(args);
                        //---------------------------------------
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        //*****************************************************************************

        //*****************************************************************************
        private void CheckValueChanged(string property, string newValue)
        {
            //---------------------------------------
            try
            {
                //---------------------------------------
                string oldValue = string.Empty;
                // The subscriber check here decides only whether the ignore flag is looked up; it
                // does not gate the event, because the comparison below overwrites changed. With
                // no subscriber, a differing value is still posted and then dropped by the null
                // check on the dispatcher.
                bool ignore = false;
                bool changed = ValueChanged != null;
                //---------------------------------------
                if(changed)
                {
                    lock (_ignoreValueChangeNotification)
                    {
                        // A missing entry leaves ignore false, so notification is on by default.
                        _ignoreValueChangeNotification.TryGetValue(property, out ignore);
                    }
                }
                //---------------------------------------
                lock (_lastValues)
                {
                    // A property seen for the first time counts as changed, and TryGetValue leaves
                    // oldValue null, so the first event carries a null old value. Otherwise the
                    // strings are compared as text, so "5" and "5.0" count as different.
                    if(!ignore)
                        changed = (!_lastValues.TryGetValue(property, out oldValue) || (oldValue.CompareTo(newValue) != 0));
                    else
                        changed = false;
                    // The cache is updated whether the value changed or is ignored, so it always
                    // holds the latest reading.
                    _lastValues.Remove(property);
                    _lastValues.Add(property, newValue);
                }
                //---------------------------------------
                if (changed)
                {
                    // Any exception in this method is swallowed, so one bad property does not stop
                    // the others in the caller's loop.
                    SiCSystemInformationValueChangedEventArgs args = new SiCSystemInformationValueChangedEventArgs();
                    {
                        //---------------------------------------
                        args.property = property;
                        args.oldValue = oldValue;
                        args.newValue = newValue;
                        //---------------------------------------
                    }
                    //---------------------------------------
                    RaiseValueChangedEvent(args);
                    //---------------------------------------
                }
            }
            catch (Exception)
            {
            }
        }
        //*****************************************************************************

        //*****************************************************************************
        /// <summary>
        /// wrap access to the last values cache
        /// </summary>
        /// <param name="property">requested info</param>
        /// <param name="value">value if found</param>
        /// <returns>true if the requested info was found</returns>
        //*****************************************************************************
        public bool GetLastValue(string property, out string value)
        {
            //-----------------------------------------
            if(property.Equals("ManagedMemory"))
            {
                // For ManagedMemory, a blocking, compacting generation-2 collection runs,
                // finalizers are awaited, and a second collection reclaims what those finalizers
                // released before the heap size is recorded. This can pause the calling thread
                // noticeably. Other names only read the cache.
                GC.Collect(2, GCCollectionMode.Forced, true);
                GC.WaitForPendingFinalizers();
                GC.Collect(2, GCCollectionMode.Forced, true);
                // Recording through CheckValueChanged also raises ValueChanged if the figure
                // differs from the last one.
                CheckValueChanged("ManagedMemory", GC.GetTotalMemory(false).ToString());
            }
            //-----------------------------------------
            lock(_lastValues)
            {
                // Returns false and sets value to null for a name never recorded. A null property
                // throws on the Equals call above, before the lock is taken.
                return (_lastValues.TryGetValue(property, out value));
            }
            //-----------------------------------------
        }
        //*****************************************************************************
        // Member variables used for systemqueries
        //*****************************************************************************
        private SiCSystemInformationQuery _qeKernel32;
        //*****************************************************************************

        //*****************************************************************************
        // Variables for any functionality
        //*****************************************************************************
        private Dictionary<string, bool> _ignoreLimitValidation = new Dictionary<string, bool>();
        /// <summary>
        /// Per-property switches are written by the Enable and Disable methods and read on the
        /// worker thread. Each dictionary serves as its own lock object, and _ignoreLimitValidation
        /// above follows the same pattern.
        /// </summary>
        private Dictionary<string, bool> _ignoreValueChangeNotification = new Dictionary<string, bool>();
        /// <summary>
        /// Holds the last string for every property name, whether from the query, ManagedMemoryRaw
        /// or ManagedMemory; the dictionary is also the lock for its own access.
        /// </summary>
        private Dictionary<string, string> _lastValues = new Dictionary<string, string>();
        /// <summary>
        /// Cycle counter for the probe schedule in UpdateNow.
        /// </summary>
        private volatile int _cntCollect;
        /// <summary>
        /// Usage percentage at the last commit log entry, starting at 0; it is read and written
        /// only under the _qeKernel32 lock in CollectAndValidateInfos.
        /// </summary>
        private double _fPercentLastNotifiedValue = 0d;
        //*****************************************************************************
    }
    //*****************************************************************************
}
