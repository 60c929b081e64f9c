using System.Collections.Generic;
using System.Diagnostics;

namespace VelleVan
{
    /**
     * <summary>
     * Performance probe of the core: times the span between Begin and End of a key, and takes
     * memory probes; each result goes to the trace. The core enables the probes.
     * </summary>
     */
    public static class SiCAPIPerformanceProbe
    {
        private static readonly Dictionary<string, Stopwatch> _running = new Dictionary<string, Stopwatch>();

        public static bool IsPerformanceProbeEnabled { get; set; }

        public static bool IsMemoryProbeEnabled { get; set; }

        /**
         * <summary>
         * Starts the probe of the key; restart starts it again when it is already running.
         * </summary>
         */
        public static void Begin(string key, bool restart)
        {
            lock (_running)
            {
                if (restart || !_running.ContainsKey(key))
                {
                    _running[key] = Stopwatch.StartNew();
                }
            }
        }

        /**
         * <summary>
         * Ends the probe of the key and traces its time when show is set; false when it was not
         * running.
         * </summary>
         */
        public static bool End(string key, bool show)
        {
            Stopwatch watch;
            lock (_running)
            {
                if (!_running.TryGetValue(key, out watch))
                {
                    return false;
                }
                _running.Remove(key);
            }
            if (show)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("PerformanceProbe {0}: {1} ms", key, watch.Elapsed.TotalMilliseconds));
            }
            return true;
        }

        /**
         * <summary>
         * Drops the probe of the key without a result.
         * </summary>
         */
        public static void Ignore(string key)
        {
            lock (_running)
            {
                _running.Remove(key);
            }
        }

        public static void InsertMemoryProbe(string name, long managedMemory, long unmanagedMemory)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("MemoryProbe {0}: managed {1}, unmanaged {2}", name, managedMemory, unmanagedMemory));
        }
    }
}
