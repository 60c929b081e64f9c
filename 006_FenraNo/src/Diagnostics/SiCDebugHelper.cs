using System.Windows;

namespace FenraNo.Diagnostics
{
    /// <summary>
    /// Debug tracing of objects, each with its own trace level.
    /// </summary>
    public static class SiCDebugHelper
    {
        public static readonly DependencyProperty TraceLevelProperty =
            DependencyProperty.RegisterAttached("TraceLevel", typeof(SiEDebugReason), typeof(SiCDebugHelper), new FrameworkPropertyMetadata(SiEDebugReason.WARNING));

        public static SiEDebugReason GetTraceLevel(DependencyObject obj)
        {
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
            string name = (obj as FrameworkElement)?.Name;
            return string.IsNullOrEmpty(name) ? obj.GetType().Name : obj.GetType().Name + " '" + name + "'";
        }

        /// <summary>
        /// Writes a debug message about <paramref name="source"/> to the development log.
        /// </summary>
        public static void TraceMessage(object source, string format, params object[] args)
        {
            SiCLogger.DevelopmentLogger.Debug(IndentifyObject(source) + ": " + string.Format(format, args));
        }
    }
}
