/*
 * Polls system and memory figures through a query object and keeps the last string reading of each
 * named property. It reports changes and limit breaches as ValueChanged and LimitReached events on
 * the WPF UI thread. DoWork wakes once every FreshIntervalMsec until RequestStop sets the stop
 * event. Each of those wakes, and each direct UpdateNow call, runs one collection pass under
 * collectLock. Per-property flag maps decide what gets reported: a property with no entry in a map
 * is not reported for that kind of event. GetLastValue reads the stored values back under
 * valueLock, and for ManagedMemory it first forces a garbage collection and takes a fresh reading.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace SiCommonGUI.Managers.SystemInformation
{
    public class SiCSystemInformationWorker
    {
        /// <summary>
        /// Read again on every wait, so a new value takes effect from the next interval.
        /// </summary>
        private volatile int _freshIntervalMsec = 1000;
        /// <summary>
        /// Scaled by 1024*1024 before it is compared with PhysicalAvailable, so 800 becomes
        /// 838,860,800.
        /// </summary>
        private volatile uint _lowerMemoryLimit = 800;
        /// <summary>
        /// Compared directly with MemoryLoad, and a breach needs a value strictly above it: 96
        /// reports, 95 does not.
        /// </summary>
        private volatile uint _upperMemoryLoadLimit = 95;
        /// <summary>
        /// DoWork resets this on entry, so RequestStop only ends a loop that is already running.
        /// </summary>
        private ManualResetEvent _stopEvent = new ManualResetEvent(false);
        /// <summary>
        /// Serialises collection passes from DoWork, UpdateNow and the ManagedMemory read in
        /// GetLastValue.
        /// </summary>
        private Object collectLock = new Object();
        private Object valueLock = new Object();
        /// <summary>
        /// Maps a property to an ignore flag; only an entry holding false turns limit checks on for
        /// that property.
        /// </summary>
        private volatile Dictionary<String, bool> _ignoreLimitValidation = new Dictionary<string, bool>();
        /// <summary>
        /// Same rule as the limit map: only an entry holding false turns ValueChanged reports on.
        /// </summary>
        private volatile Dictionary<String, bool> _ignoreValueChangeNotification = new Dictionary<string, bool>();
        /// <summary>
        /// Written on every pass whatever the notification flags say.
        /// </summary>
        private volatile Dictionary<String, String> _lastValues = new Dictionary<string, string>();

        public SiCSystemInformationWorker()
        {

        }

        public int FreshIntervalMsec
        {
            get { return _freshIntervalMsec; }
            set { _freshIntervalMsec = value; }
        }

        public uint LowerMemoryLimit
        {
            get { return _lowerMemoryLimit; }
            set { _lowerMemoryLimit = value; }
        }

        public uint UpperMemoryLoadLimit
        {
            get { return _upperMemoryLoadLimit; }
            set { _upperMemoryLoadLimit = value; }
        }

        /// <summary>
        /// Blocks the calling thread. WaitOne returns false on timeout, which runs a pass, and true
        /// once the event is set, which ends the loop. The first pass therefore comes one interval
        /// after the call.
        /// </summary>
        public void DoWork()
        {
            _stopEvent.Reset();

            while (!_stopEvent.WaitOne(TimeSpan.FromMilliseconds(_freshIntervalMsec)))
            {
                UpdateNow();
            }
        }

        public void RequestStop()
        {
            _stopEvent.Set();
        }

        /// <summary>
        /// Can be called from any thread; it waits while another pass holds collectLock.
        /// </summary>
        public void UpdateNow()
        {
            lock (collectLock)
            {
                CollectAndValidateInfos();
            }
        }

        public void EnableLimitValidation(String property)
        {
            // Removing first makes this a replace, and removing a missing key does nothing.
            _ignoreLimitValidation.Remove(property);
            _ignoreLimitValidation.Add(property, false);
        }

        public void DisableLimitValidation(String property)
        {
            _ignoreLimitValidation.Remove(property);
            _ignoreLimitValidation.Add(property, true);
        }

        public void EnableValueChangeNotification(String property)
        {
            _ignoreValueChangeNotification.Remove(property);
            _ignoreValueChangeNotification.Add(property, false);
        }

        public void DisableValueChangeNotification(String property)
        {
            _ignoreValueChangeNotification.Remove(property);
            _ignoreValueChangeNotification.Add(property, true);
        }

        /// <summary>
        /// A fresh query is created every pass, and 22 named values are read from it.
        /// </summary>
        private void CollectAndValidateInfos()
        {
            SiCSystemInformationQuery query = SiCSystemInformationQueryFactory.CreateSystemKernel32();
            // When ProcessQuery fails, nothing is recorded or reported this pass, but the query is
            // still disposed below.
            if (query.ProcessQuery())
            {
                String VirtualAvailable, PageFileAvailable;
                String CommitTotal, CommitLimit, CommitPeak;
                String PhysicalTotal, PhysicalAvailable, SystemCache;
                String KernelTotal, KernelPaged, KernelNonpaged;
                String HandleCount, ProcessCount, ThreadCount;
                String TotalPhys, TotalVirtual, AvailVirtual, AvailPhys;
                String MemoryLoad, TotalPageFile, AvailPageFile;
                String PrivateBytes;

                query.GetValue("VirtualAvailable", out VirtualAvailable);
                query.GetValue("PageFileAvailable", out PageFileAvailable);
                query.GetValue("CommitTotal", out CommitTotal);
                query.GetValue("CommitLimit", out CommitLimit);
                query.GetValue("CommitPeak", out CommitPeak);
                query.GetValue("PhysicalTotal", out PhysicalTotal);
                query.GetValue("PhysicalAvailable", out PhysicalAvailable);
                query.GetValue("SystemCache", out SystemCache);
                query.GetValue("KernelTotal", out KernelTotal);
                query.GetValue("KernelPaged", out KernelPaged);
                query.GetValue("KernelNonpaged", out KernelNonpaged);
                query.GetValue("HandleCount", out HandleCount);
                query.GetValue("ProcessCount", out ProcessCount);
                query.GetValue("ThreadCount", out ThreadCount);
                query.GetValue("TotalPhys", out TotalPhys);
                query.GetValue("TotalVirtual", out TotalVirtual);
                query.GetValue("AvailVirtual", out AvailVirtual);
                query.GetValue("AvailPhys", out AvailPhys);
                query.GetValue("MemoryLoad", out MemoryLoad);
                query.GetValue("TotalPageFile", out TotalPageFile);
                query.GetValue("AvailPageFile", out AvailPageFile);
                query.GetValue("PrivateBytes", out PrivateBytes);

                // Change tracking runs before the limit checks, so this pass's ValueChanged events
                // are queued ahead of its LimitReached events.
                CheckValueChanged("VirtualAvailable", VirtualAvailable);
                CheckValueChanged("PageFileAvailable", PageFileAvailable);
                CheckValueChanged("CommitTotal", CommitTotal);
                CheckValueChanged("CommitLimit", CommitLimit);
                CheckValueChanged("CommitPeak", CommitPeak);
                CheckValueChanged("PhysicalTotal", PhysicalTotal);
                CheckValueChanged("PhysicalAvailable", PhysicalAvailable);
                CheckValueChanged("SystemCache", SystemCache);
                CheckValueChanged("KernelTotal", KernelTotal);
                CheckValueChanged("KernelPaged", KernelPaged);
                CheckValueChanged("KernelNonpaged", KernelNonpaged);
                CheckValueChanged("HandleCount", HandleCount);
                CheckValueChanged("ProcessCount", ProcessCount);
                CheckValueChanged("ThreadCount", ThreadCount);
                CheckValueChanged("TotalPhys", TotalPhys);
                CheckValueChanged("TotalVirtual", TotalVirtual);
                CheckValueChanged("AvailVirtual", AvailVirtual);
                CheckValueChanged("AvailPhys", AvailPhys);
                CheckValueChanged("MemoryLoad", MemoryLoad);
                CheckValueChanged("TotalPageFile", TotalPageFile);
                CheckValueChanged("AvailPageFile", AvailPageFile);
                CheckValueChanged("PrivateBytes", PrivateBytes);

                // Parse runs outside the checks' try blocks, so a non-numeric reading throws out
                // of this method.
                if (MemoryLoad != null)
                {
                    CheckUpperLimit64(query, "MemoryLoad", UInt64.Parse(MemoryLoad), _upperMemoryLoadLimit);
                }
                if (PhysicalAvailable != null)
                {
                    CheckLowerLimit64(query, "PhysicalAvailable", UInt64.Parse(PhysicalAvailable), 1024 * 1024 * (UInt64)_lowerMemoryLimit);
                }
            }
            // Disposal happens only when the query type implements IDisposable.
            if (query is IDisposable)
            {
                (query as IDisposable).Dispose();
            }
        }

        /// <summary>
        /// Reports only when the value is strictly below the limit. The event's value and type are
        /// read again from the query as strings instead of using the parsed number. Any exception
        /// is swallowed, so a failed check just skips the report.
        /// </summary>
        private void CheckLowerLimit64(SiCSystemInformationQuery query, String property, UInt64 value, UInt64 lowerLimit)
        {
            try
            {
                bool ignoreLimitValidation = false;
                if (_ignoreLimitValidation.TryGetValue(property, out ignoreLimitValidation) && ignoreLimitValidation == false)
                {
                    if (value < lowerLimit)
                    {
                        SiCSystemInformationLimitReachedEventArgs args = new SiCSystemInformationLimitReachedEventArgs();
                        args.property = property;
                        query.GetValue(args.property, out args.value);
                        query.GetType(args.property, out args.type);
                        args.limitValue = lowerLimit.ToString();
                        args.limitType = SiCSystemInformationLimitReachedEventArgs.LimitType.LowerLimit;
                        RaiseLimitReachedEvent(args);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mirror of CheckLowerLimit64 for values strictly above the limit, with the same
        /// swallowing of exceptions.
        /// </summary>
        private void CheckUpperLimit64(SiCSystemInformationQuery query, String property, UInt64 value, UInt64 upperLimit)
        {
            try
            {
                bool ignoreLimitValidation = false;
                if (_ignoreLimitValidation.TryGetValue(property, out ignoreLimitValidation) && ignoreLimitValidation == false)
                {
                    if (value > upperLimit)
                    {
                        SiCSystemInformationLimitReachedEventArgs args = new SiCSystemInformationLimitReachedEventArgs();
                        args.property = property;
                        query.GetValue(args.property, out args.value);
                        query.GetType(args.property, out args.type);
                        args.limitValue = upperLimit.ToString();
                        args.limitType = SiCSystemInformationLimitReachedEventArgs.LimitType.UpperLimit;
                        RaiseLimitReachedEvent(args);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public event SiCSystemInformationManager.SystemInformationManagerLimitReachedEventHandler LimitReached;
        /// <summary>
        /// Without a current WPF Application the event is dropped silently. The null check on
        /// LimitReached happens when the UI thread runs the delegate, so handlers subscribed after
        /// queuing still receive it.
        /// </summary>
        void RaiseLimitReachedEvent(SiCSystemInformationLimitReachedEventArgs args)
        {
            if (System.Windows.Application.Current != null)
            {
                try
                {
                    // The handlers are queued to the UI thread, so this worker does not wait for
                    // them while it holds collectLock.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, delegate ()
                    {
                        if (LimitReached != null)
                        {
                            LimitReached(this, args);
                        }
                    });
                }
                catch (System.Exception)
                { }
            }
        }

        /// <summary>
        /// Take an entry set to false. The first reading raises the event with oldValue "". A
        /// repeat of the same string raises nothing. A different string, say "512" after "480",
        /// raises it with oldValue "480". Any exception is swallowed.
        /// </summary>
        private void CheckValueChanged(String property, String newValue)
        {
            try
            {
                SiCSystemInformationValueChangedEventArgs args = new SiCSystemInformationValueChangedEventArgs();
                args.property = property;
                args.oldValue = "";
                args.newValue = newValue;

                bool ignoreValueChangeNotification = false;
                bool raiseEvent = false;
                if (_ignoreValueChangeNotification.TryGetValue(args.property, out ignoreValueChangeNotification) && ignoreValueChangeNotification == false)
                {
                    String lastValue;
                    if (_lastValues.TryGetValue(args.property, out lastValue))
                    {
                        // Compared as strings, so "100" and "0100" count as a change; a null
                        // stored value compares as different from any non-null new value.
                        if (String.Compare(lastValue, args.newValue) != 0)
                        {
                            args.oldValue = lastValue;
                            raiseEvent = true;
                        }
                    }
                    else
                    {
                        raiseEvent = true;
                    }
                }
                // The value is stored even when notification is off, so enabling it later compares
                // against the latest reading rather than one from before it was disabled.
                lock (valueLock)
                {
                    _lastValues.Remove(args.property);
                    _lastValues.Add(args.property, args.newValue);
                }
                if (raiseEvent)
                {
                    RaiseValueChangedEvent(args);
                }
            }
            catch (Exception)
            {
            }

        }

        public event SiCSystemInformationManager.SystemInformationManagerValueChangedEventHandler ValueChanged;
        /// <summary>
        /// Same dispatch rule as RaiseLimitReachedEvent: no WPF Application means no event, and the
        /// handler check runs on the UI thread.
        /// </summary>
        void RaiseValueChangedEvent(SiCSystemInformationValueChangedEventArgs args)
        {
            if (System.Windows.Application.Current != null)
            {
                try
                {
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, delegate ()
                    {
                        if (ValueChanged != null)
                        {
                            ValueChanged(this, args);
                        }
                    });
                }
                catch (System.Exception)
                { }
            }
        }

        /// <summary>
        /// Returns false when the property has never been recorded, and then value is null. Any
        /// other property returns whatever the last pass stored, without taking a new reading.
        /// </summary>
        public bool GetLastValue(String property, out String value)
        {
            if (property.Equals("ManagedMemory"))
            {
                // A forced blocking collection, a wait for finalizers, then a second collection.
                // The second one reclaims objects that became unreachable once their finalizers
                // ran, so the reading reflects memory after that cleanup.
                System.GC.Collect(2, GCCollectionMode.Forced, true);
                System.GC.WaitForPendingFinalizers();
                System.GC.Collect(2, GCCollectionMode.Forced, true);

                // ManagedMemory goes through CheckValueChanged, so reading it may queue
                // ValueChanged to the UI thread.
                lock (collectLock)
                {
                    SiCSystemInformationQuery query = SiCSystemInformationQueryFactory.CreateGarbageCollector();
                    if (query.ProcessQuery())
                    {
                        String ManagedMemory;
                        query.GetValue("ManagedMemory", out ManagedMemory);
                        CheckValueChanged("ManagedMemory", ManagedMemory);
                    }
                }
            }

            // The stored value is read under valueLock only, so it may come from a pass that is
            // still running on another thread.
            lock (valueLock)
            {
                return (_lastValues.TryGetValue(property, out value));
            }
        }
    }
}
