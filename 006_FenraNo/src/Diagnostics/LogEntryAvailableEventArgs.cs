using System;

namespace FenraNo.Diagnostics
{
    /// <summary>
    /// Carries one entry of the debug trace.
    /// </summary>
    public class LogEntryAvailableEventArgs : EventArgs
    {
        public LogEntryAvailableEventArgs(SiEDebugReason reason, string logMessage)
        {
            Reason = reason;
            LogMessage = logMessage;
        }

        public SiEDebugReason Reason { get; private set; }

        public string LogMessage { get; private set; }
    }
}
