using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace FenraNo.Attached
{
    /// <summary>
    /// Scrolls the element that shows a given item into view.
    /// </summary>
    public static class SiCScrollViewerService
    {
        /// <summary>
        /// Finds, in the open windows, the outermost element whose DataContext is
        /// <paramref name="item"/> and brings it into view; does nothing if none shows it.
        /// </summary>
        public static void BringIntoView(object item)
        {
            if (item == null || Application.Current == null)
            {
                return;
            }
            foreach (Window window in Application.Current.Windows.OfType<Window>())
            {
                FrameworkElement element = Find(window, item);
                if (element != null)
                {
                    element.BringIntoView();
                    return;
                }
            }
        }

        private static FrameworkElement Find(DependencyObject parent, object item)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is FrameworkElement element && element.DataContext == item)
                {
                    return element;
                }
                FrameworkElement found = Find(child, item);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
