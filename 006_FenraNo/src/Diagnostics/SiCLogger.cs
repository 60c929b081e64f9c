using NLog;

namespace FenraNo.Diagnostics
{
    /// <summary>
    /// Writes the log through NLog.
    /// </summary>
    public static class SiCLogger
    {
        /// <summary>
        /// The logger of the messages meant for developers.
        /// </summary>
        internal static readonly Logger DevelopmentLogger = LogManager.GetLogger("Development");

        /// <summary>
        /// Whether the NLog configuration lets debug messages of the development logger through.
        /// </summary>
        public static bool IsDevelopmentLoggingEnabled => DevelopmentLogger.IsDebugEnabled;
    }
}
