using System;
using VelleVan.Consts;

namespace VelleVan
{
    /**
     * <summary>
     * A message that the message logger reports: its source (the message type, or the object
     * that sent it), the message data, a log text and, where known, the sender in the code.
     * </summary>
     */
    public class SiCAPIMessageLogData : EventArgs
    {
        public SiCAPIMessageLogData(object sourceObject, object message, string logMessage)
        {
            SourceObject = sourceObject;
            Message = message;
            LogMessage = logMessage;
        }

        public object SourceObject { get; private set; }

        public object Message { get; private set; }

        public string LogMessage { get; private set; }

        public SiSMessageSenderInfo SenderInfo { get; set; }
    }
}
