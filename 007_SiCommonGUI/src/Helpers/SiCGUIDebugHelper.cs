/*
 * Routes debug messages into the API debug logger. Messages arrive either through direct
 * WriteLogEntry calls or through SiCDebugHelper's RaiseLogEntryAvailable event, which the static
 * constructor subscribes to. Event entries have their debug reason turned into a log level and
 * then go through WriteLogEntry like any direct call. WriteLogEntry drops everything while
 * SiCAPIDebugLogger.IsLoggingEnabledW is false. When no component is given, it fills one in from
 * the subsystem that SiCSubsystemManager reports as active at the time of the call.
 */
using FenraNo.Diagnostics;
using SiCommonGUI.Managers;
using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI.Helpers
{
    internal static class SiCGUIDebugHelper
    {
        /// <summary>
        /// Runs once, on the first use of this class, and only subscribes if logging is enabled at
        /// that moment; enabling logging afterwards never adds the handler.
        /// </summary>
        static SiCGUIDebugHelper()
        {
            if (SiCAPIDebugLogger.IsLoggingEnabledW)
            {
                SiCDebugHelper.RaiseLogEntryAvailable += OnLogEntryAvailable;
            }
        }

        private static void OnLogEntryAvailable(object sender, LogEntryAvailableEventArgs e)
        {
            SiELogLevel level;

            // The numbered reasons map in reverse order: LOG1 to LL2, LOG2 to LL1 and LOG3 to LL0.
            // WARNING and ERROR take LL3 and LL4, and any other reason falls back to LL0.
            switch (e.Reason)
            {
                case SiEDebugReason.LOG1:
                    level = SiELogLevel.LL2;
                    break;

                case SiEDebugReason.LOG2:
                    level = SiELogLevel.LL1;
                    break;

                case SiEDebugReason.LOG3:
                    level = SiELogLevel.LL0;
                    break;

                case SiEDebugReason.WARNING:
                    level = SiELogLevel.LL3;
                    break;

                case SiEDebugReason.ERROR:
                    level = SiELogLevel.LL4;
                    break;

                default:
                    level = SiELogLevel.LL0;
                    break;
            }

            // Passing Undefined makes WriteLogEntry resolve the component from the active
            // subsystem; the message object is left null and only the text is sent.
            WriteLogEntry(level, SiELogCategory.Application, SiELogComponent.Undefined, sender, null, e.LogMessage);
        }

        public static void WriteLogEntry(SiELogLevel level, SiELogCategory category, SiELogComponent component,
            object sender, object message, string logMessage)
        {
            // Checked again here because direct callers skip the event path.
            if (SiCAPIDebugLogger.IsLoggingEnabledW)
            {
                SiELogComponent eLogComponent;

                if (component != SiELogComponent.Undefined)
                {
                    eLogComponent = component;
                }
                else
                {
                    // Reached only for Undefined; for example, with Probe active the entry is
                    // tagged SiELogComponent.Probe.
                    ESubsystemMap eSubsystemMap = SiCSubsystemManager.Instance.GetActiveSubsystem();

                    switch (eSubsystemMap)
                    {
                        case ESubsystemMap.IAU:
                            eLogComponent = SiELogComponent.IAU;
                            break;

                        case ESubsystemMap.Probe:
                            eLogComponent = SiELogComponent.Probe;
                            break;

                        case ESubsystemMap.PHS:
                            eLogComponent = SiELogComponent.PHS;
                            break;

                        case ESubsystemMap.PHS_SMC:
                            eLogComponent = SiELogComponent.PhsSmc;
                            break;

                        case ESubsystemMap.SPU:
                            eLogComponent = SiELogComponent.SPU;
                            break;

                        case ESubsystemMap.Laser:
                            eLogComponent = SiELogComponent.Laser;
                            break;

                        case ESubsystemMap.UPS:
                            eLogComponent = SiELogComponent.UPS;
                            break;

                        case ESubsystemMap.RF:
                            eLogComponent = SiELogComponent.RF;
                            break;

                        case ESubsystemMap.Service:
                            eLogComponent = SiELogComponent.Service;
                            break;

                        // With no active subsystem, or one that has no case here, the component
                        // stays Undefined.
                        case ESubsystemMap.None:
                        default:
                            eLogComponent = SiELogComponent.Undefined;
                            break;
                    }
                }

                SiCAPIDebugLogger.Enqueue(new SiCAPIDebugLogData(level, category, eLogComponent, sender, message, logMessage));
            }
        }
    }
}
