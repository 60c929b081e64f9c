using NLog;

namespace FenraNo.Diagnostics
{
    /// <summary>
    /// Writes the log through NLog: the product log, the development log, and loggers by name.
    /// </summary>
    public static class SiCLogger
    {
        /// <summary>
        /// The logger of the messages meant for developers.
        /// </summary>
        internal static readonly Logger DevelopmentLogger = LogManager.GetLogger("Development");

        /// <summary>
        /// Separates the parts of a log line.
        /// </summary>
        public const string Separator = "|";

        /// <summary>
        /// Whether the NLog configuration lets debug messages of the development logger through.
        /// </summary>
        public static bool IsDevelopmentLoggingEnabled => DevelopmentLogger.IsDebugEnabled;

        /// <summary>
        /// The name of the product's logger; set by <see cref="SetGlobalInformation"/>.
        /// </summary>
        public static string ProductLoggerName { get; private set; } = "Product";

        /// <summary>
        /// Whether the running build is a development version.
        /// </summary>
        public static bool IsDevelopmentVersion { get; private set; }

        public static SiIProductStateInformationProvider ProductState { get; set; }

        public static SiIAnalyticsLogger AnalyticsLogger { get; set; }

        private static Logger ProductLogger => LogManager.GetLogger(ProductLoggerName);

        public static void SetGlobalInformation(bool isDevelopmentVersion, string productLoggerName)
        {
            IsDevelopmentVersion = isDevelopmentVersion;
            ProductLoggerName = productLoggerName;
        }

        /// <summary>
        /// The lowest level the product logger writes.
        /// </summary>
        public static SiELogLevel GetGlobalThresholdSiELogLevel()
        {
            Logger logger = ProductLogger;
            if (logger.IsTraceEnabled)
            {
                return SiELogLevel.Trace;
            }
            if (logger.IsDebugEnabled)
            {
                return SiELogLevel.Debug;
            }
            if (logger.IsInfoEnabled)
            {
                return SiELogLevel.Info;
            }
            return logger.IsWarnEnabled ? SiELogLevel.Warn : SiELogLevel.Error;
        }

        public static void Log(SiELogLevel level, string message)
        {
            LogWithLoggerName(level, ProductLoggerName, message);
        }

        /// <summary>
        /// Logs <paramref name="message"/> to the logger <paramref name="loggerName"/> and, when
        /// given, the place it was written from.
        /// </summary>
        public static void LogWithLoggerName(SiELogLevel level, string loggerName, string message, string method = null, string file = null, int line = 0)
        {
            if (method != null)
            {
                message += string.Format(" {0} {1} ({2}:{3})", Separator, method, file, line);
            }
            LogManager.GetLogger(loggerName).Log(ToLogLevel(level), message);
        }

        /// <summary>
        /// Logs <paramref name="message"/> followed by the members of <paramref name="obj"/> and,
        /// when given, the place it was sent from.
        /// </summary>
        public static void LogWithObjectMembers(SiELogLevel level, string loggerName, string message, object obj, bool sourceCodeMode,
            SiCMessageMemberFormat.OutputVerbosity verbosity, string method = null, string file = null, int line = 0)
        {
            string text = message + " " + Separator + " " + SiCMessageMemberFormat.MemberToString(obj, sourceCodeMode, verbosity);
            LogWithLoggerName(level, loggerName, text, method, file, line);
        }

        public static void LogWithObjectMembers(SiELogLevel level, string message, object obj)
        {
            LogWithObjectMembers(level, ProductLoggerName, message, obj, false, SiCMessageMemberFormat.OutputVerbosity.OmitAllDefaults);
        }

        public static void LogWithObjectMembers(SiELogLevel level, string message, object obj, bool sourceCodeMode,
            SiCMessageMemberFormat.OutputVerbosity verbosity, string method, string file, int line)
        {
            LogWithObjectMembers(level, ProductLoggerName, message, obj, sourceCodeMode, verbosity, method, file, line);
        }

        public static void Trace(string message, params object[] args) => ProductLogger.Trace(Format(message, args));

        public static void Debug(string message, params object[] args) => ProductLogger.Debug(Format(message, args));

        public static void Info(string message, params object[] args) => ProductLogger.Info(Format(message, args));

        public static void Warning(string message, params object[] args) => ProductLogger.Warn(Format(message, args));

        public static void Error(string message, params object[] args) => ProductLogger.Error(Format(message, args));

        public static void Fatal(string message, params object[] args) => ProductLogger.Fatal(Format(message, args));

        public static void DevInfo(string message) => DevelopmentLogger.Info(message);

        /// <summary>
        /// A development warning with the place it was written from.
        /// </summary>
        public static void DevWarning(string message, string method, string file, int line)
        {
            DevelopmentLogger.Warn(string.Format("{0} {1} {2} ({3}:{4})", message, Separator, method, file, line));
        }

        public static void WarningDevelopmentWithSource(object source, string format, params object[] args)
        {
            DevelopmentLogger.Warn(SiCDebugHelper.IndentifyObject(source) + ": " + Format(format, args));
        }

        internal static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }

        /// <summary>
        /// The NLog level of a log level of the core; the numbered levels LL0 to LL4 run from
        /// trace to error.
        /// </summary>
        internal static LogLevel ToLogLevel(SiELogLevel level)
        {
            switch (level)
            {
                case SiELogLevel.Trace:
                case SiELogLevel.LL0:
                    return LogLevel.Trace;
                case SiELogLevel.Debug:
                case SiELogLevel.eLL_Debug:
                case SiELogLevel.LL1:
                    return LogLevel.Debug;
                case SiELogLevel.Warning:
                case SiELogLevel.Warn:
                case SiELogLevel.LL_WARN:
                case SiELogLevel.LL3:
                    return LogLevel.Warn;
                case SiELogLevel.Error:
                case SiELogLevel.ERROR:
                case SiELogLevel.Exception:
                case SiELogLevel.LL4:
                    return LogLevel.Error;
                default:
                    return LogLevel.Info;
            }
        }
    }
}
