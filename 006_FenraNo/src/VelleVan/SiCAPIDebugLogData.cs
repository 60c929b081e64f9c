using FenraNo.Diagnostics;
using VelleVan.Consts;

namespace VelleVan
{
    /**
     * <summary>
     * An entry of the core's debug log: level, category and component, the sender, the message
     * it is about (may be null) and the log text.
     * In FenraNo, as its log level is FenraNo.Diagnostics.SiELogLevel.
     * </summary>
     */
    public class SiCAPIDebugLogData
    {
        public SiCAPIDebugLogData(SiELogLevel level, SiELogCategory category, SiELogComponent component, object sender, object message, string logMessage)
        {
            Level = level;
            Category = category;
            Component = component;
            Sender = sender;
            Message = message;
            LogMessage = logMessage;
        }

        public SiELogLevel Level { get; private set; }

        public SiELogCategory Category { get; private set; }

        public SiELogComponent Component { get; private set; }

        public object Sender { get; private set; }

        public object Message { get; private set; }

        public string LogMessage { get; private set; }
    }
}
