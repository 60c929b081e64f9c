/*
 * Writes debug, warning and error entries to the development logger and keeps an attached
 * TraceLevel per object. The Error, Warning and WithSource methods all pass their arguments to
 * Write. Write formats the text, puts the source's identity in front and the call site after,
 * picks the logger level, then raises RaiseLogEntryAvailable with the same text. TraceMessage
 * skips Write and writes a debug line directly; the keyboard-focus trace uses it. Focus tracing
 * adds one class handler for every UIElement the first time it is switched on, and later switches
 * only flip the flag that handler reads.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace FenraNo.Diagnostics
{
    /// <summary>
    /// Debug tracing of objects, each with its own trace level. Every entry written here is also
    /// handed to <see cref="RaiseLogEntryAvailable"/>.
    /// </summary>
    public static class SiCDebugHelper
    {
        /// <summary>
        /// Unset objects read WARNING; within this class only GetTraceLevel and SetTraceLevel touch
        /// it.
        /// </summary>
        public static readonly DependencyProperty TraceLevelProperty =
            DependencyProperty.RegisterAttached("TraceLevel", typeof(SiEDebugReason), typeof(SiCDebugHelper), new FrameworkPropertyMetadata(SiEDebugReason.WARNING));

        /// <summary>
        /// Read by the focus handler on every focus change, so switching tracing off takes effect
        /// at once.
        /// </summary>
        private static bool _traceKeyboardFocus;
        /// <summary>
        /// Guards against adding the class handler twice, since a class handler cannot be removed
        /// once registered.
        /// </summary>
        private static bool _focusHandlerRegistered;

        /// <summary>
        /// Raised for every entry of the debug trace.
        /// </summary>
        public static event EventHandler<LogEntryAvailableEventArgs> RaiseLogEntryAvailable;

        /// <summary>
        /// Whether the code runs in a designer rather than in the program.
        /// </summary>
        public static bool IsInDesigner => DesignerProperties.GetIsInDesignMode(new DependencyObject());

        /// <summary>
        /// Whether each change of the keyboard focus is written to the development log.
        /// </summary>
        public static bool TraceKeyboardFocus
        {
            get { return _traceKeyboardFocus; }
            set
            {
                _traceKeyboardFocus = value;
                // Switching off only clears the flag; the registered handler stays and simply
                // stops writing.
                if (value && !_focusHandlerRegistered)
                {
                    _focusHandlerRegistered = true;
                    EventManager.RegisterClassHandler(typeof(UIElement), Keyboard.GotKeyboardFocusEvent,
                        new KeyboardFocusChangedEventHandler((sender, e) =>
                        {
                            // GotKeyboardFocus bubbles, so the class handler runs for the focused
                            // element and each ancestor; matching sender to NewFocus yields one
                            // line per change.
                            if (_traceKeyboardFocus && sender == e.NewFocus)
                            {
                                // OldFocus may be null, which IndentifyObject turns into "null".
                                TraceMessage(sender, "got the keyboard focus from {0}", IndentifyObject(e.OldFocus));
                            }
                        }));
                }
            }
        }

        public static SiEDebugReason GetTraceLevel(DependencyObject obj)
        {
            // An object that was never set returns the WARNING default.
            return (SiEDebugReason)obj.GetValue(TraceLevelProperty);
        }

        public static void SetTraceLevel(DependencyObject obj, SiEDebugReason value)
        {
            obj.SetValue(TraceLevelProperty, value);
        }

        /// <summary>
        /// Names an object for the trace: its type, and its name if it has one.
        /// </summary>
        public static string IndentifyObject(object obj)
        {
            if (obj == null)
            {
                return "null";
            }
            // A string is returned as is, so callers can pass a label instead of an object.
            if (obj is string text)
            {
                return text;
            }
            string name = (obj as FrameworkElement)?.Name;
            // A Button named "Ok" gives "Button 'Ok'"; an unnamed Border or any
            // non-FrameworkElement gives just its type name.
            return string.IsNullOrEmpty(name) ? obj.GetType().Name : obj.GetType().Name + " '" + name + "'";
        }

        /// <summary>
        /// Writes a debug message about <paramref name="source"/> to the development log.
        /// </summary>
        public static void TraceMessage(object source, string format, params object[] args)
        {
            // Always runs string.Format and raises no RaiseLogEntryAvailable, unlike Write.
            SiCLogger.DevelopmentLogger.Debug(IndentifyObject(source) + ": " + string.Format(format, args));
        }

        public static void Error(string format, params object[] args)
        {
            // No source or call site, so the entry is only the formatted text.
            Write(SiEDebugReason.ERROR, null, null, format, args);
        }

        public static void Warning(SiCCallSiteInfo callSite, string format, params object[] args)
        {
            Write(SiEDebugReason.WARNING, callSite, null, format, args);
        }

        public static void ErrorWithSource(object source, string format, params object[] args)
        {
            Write(SiEDebugReason.ERROR, null, source, format, args);
        }

        public static void ErrorWithSource(SiCCallSiteInfo callSite, object source, string format, params object[] args)
        {
            Write(SiEDebugReason.ERROR, callSite, source, format, args);
        }

        public static void WarningWithSource(object source, string format, params object[] args)
        {
            Write(SiEDebugReason.WARNING, null, source, format, args);
        }

        public static void DebugWithSource(SiCCallSiteInfo callSite, object source, string format, params object[] args)
        {
            Write(SiEDebugReason.Debug, callSite, source, format, args);
        }

        private static void Write(SiEDebugReason reason, SiCCallSiteInfo callSite, object source, string format, object[] args)
        {
            // With no arguments the format string is kept verbatim, so braces in it pass through
            // unformatted.
            string message = SiCLogger.Format(format, args);
            if (source != null)
            {
                message = IndentifyObject(source) + ": " + message;
            }
            if (callSite != null)
            {
                // Example: source Button 'Ok', text "drop failed" and a call site give "Button
                // 'Ok': drop failed | OnDrop (Foo.cs:42)".
                message += " " + SiCLogger.Separator + " " + callSite;
            }
            // ERROR goes to Error and WARNING to Warn; Debug, Filter and LOG1 to LOG3 all land on
            // Debug.
            switch (reason)
            {
                case SiEDebugReason.ERROR:
                    SiCLogger.DevelopmentLogger.Error(message);
                    break;
                case SiEDebugReason.WARNING:
                    SiCLogger.DevelopmentLogger.Warn(message);
                    break;
                default:
                    SiCLogger.DevelopmentLogger.Debug(message);
                    break;
            }
            // Raised even when NLog filters the level out; the sender is the source, or null
            // without one.
            RaiseLogEntryAvailable?.Invoke(source, new LogEntryAvailableEventArgs(reason, message));
        }
    }
}
