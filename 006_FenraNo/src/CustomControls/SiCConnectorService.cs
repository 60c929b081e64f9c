using System.Windows;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Attached IDs that connect elements: a connector (a separator) names with TargetId the
    /// element it leads to, the element is named by its SourceId.
    /// </summary>
    public static class SiCConnectorService
    {
        public static readonly DependencyProperty SourceIdProperty =
            DependencyProperty.RegisterAttached("SourceId", typeof(string), typeof(SiCConnectorService), new PropertyMetadata(null));

        public static readonly DependencyProperty TargetIdProperty =
            DependencyProperty.RegisterAttached("TargetId", typeof(string), typeof(SiCConnectorService), new PropertyMetadata(null));

        public static string GetSourceId(DependencyObject element)
        {
            return (string)element.GetValue(SourceIdProperty);
        }

        public static void SetSourceId(DependencyObject element, string value)
        {
            element.SetValue(SourceIdProperty, value);
        }

        public static string GetTargetId(DependencyObject element)
        {
            return (string)element.GetValue(TargetIdProperty);
        }

        public static void SetTargetId(DependencyObject element, string value)
        {
            element.SetValue(TargetIdProperty, value);
        }
    }
}
