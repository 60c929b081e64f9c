using System;

namespace VelleVan
{
    /**
     * <summary>
     * Reports each message that arrives from the core or goes to it while message logging is
     * enabled.
     * </summary>
     */
    public static class SiCAPIMessageLogger
    {
        public static bool IsMessageLoggingEnabled { get; set; }

        public static event EventHandler<SiCAPIMessageLogData> SiCAPILogMessageAvailable;

        internal static void Log(object sourceObject, object message, string logMessage)
        {
            if (IsMessageLoggingEnabled)
            {
                SiCAPILogMessageAvailable?.Invoke(null, new SiCAPIMessageLogData(sourceObject, message, logMessage));
            }
        }
    }
}
