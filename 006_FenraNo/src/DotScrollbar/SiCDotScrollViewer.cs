using System.Windows;
using System.Windows.Controls;

namespace FenraNo.DotScrollbar
{
    /// <summary>
    /// A scroll viewer that shows a dot for each of its elements marked active.
    /// </summary>
    public class SiCDotScrollViewer : ScrollViewer
    {
        public static readonly DependencyProperty IsDotElementActiveProperty = DependencyProperty.RegisterAttached(
            "IsDotElementActive", typeof(bool), typeof(SiCDotScrollViewer), new FrameworkPropertyMetadata(false));

        public static bool GetIsDotElementActive(DependencyObject element)
        {
            return (bool)element.GetValue(IsDotElementActiveProperty);
        }

        public static void SetIsDotElementActive(DependencyObject element, bool value)
        {
            element.SetValue(IsDotElementActiveProperty, value);
        }
    }
}
