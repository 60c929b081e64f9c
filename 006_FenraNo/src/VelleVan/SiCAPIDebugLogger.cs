namespace VelleVan
{
    /**
     * <summary>
     * The core's debug log: the GUI adds its entries while the core has debug logging enabled;
     * each entry goes to the trace.
     * In FenraNo, as its log level is FenraNo.Diagnostics.SiELogLevel.
     * </summary>
     */
    public static class SiCAPIDebugLogger
    {
        public static bool IsLoggingEnabledW { get; set; }

        public static void Enqueue(SiCAPIDebugLogData data)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0} {1} {2} {3}: {4}", data.Level, data.Category, data.Component, data.Sender != null ? data.Sender.GetType().Name : null, data.LogMessage));
        }
    }
}
