using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Stack panel whose children carry a priority: it draws a child of higher priority above
    /// one of lower priority, and when the children do not fit, it hides those of the lowest
    /// priority first.
    /// </summary>
    public class SiCPriorityStackPanel : StackPanel
    {
        public static readonly DependencyProperty PriorityProperty =
            DependencyProperty.RegisterAttached("Priority", typeof(int), typeof(SiCPriorityStackPanel), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        private readonly List<UIElement> _hiddenChildren = new List<UIElement>();

        public static int GetPriority(UIElement element)
        {
            return (int)element.GetValue(PriorityProperty);
        }

        public static void SetPriority(UIElement element, int value)
        {
            element.SetValue(PriorityProperty, value);
        }

        /// <summary>
        /// Shows the children it hid again, then hides visible children, lowest priority first,
        /// until the rest fit the panel.
        /// </summary>
        public void RefreshChildrenVisiblity()
        {
            foreach (UIElement child in _hiddenChildren)
            {
                child.Visibility = Visibility.Visible;
            }
            _hiddenChildren.Clear();
            bool horizontal = Orientation == Orientation.Horizontal;
            double available = horizontal ? ActualWidth : ActualHeight;
            List<UIElement> visible = Children.OfType<UIElement>().Where(c => c.Visibility == Visibility.Visible).ToList();
            double used = 0;
            foreach (UIElement child in visible)
            {
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                used += horizontal ? child.DesiredSize.Width : child.DesiredSize.Height;
            }
            foreach (UIElement child in visible.OrderBy(GetPriority))
            {
                if (used <= available)
                {
                    break;
                }
                used -= horizontal ? child.DesiredSize.Width : child.DesiredSize.Height;
                child.Visibility = Visibility.Collapsed;
                _hiddenChildren.Add(child);
            }
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            foreach (UIElement child in Children)
            {
                SetZIndex(child, GetPriority(child));
            }
            return base.ArrangeOverride(arrangeSize);
        }
    }
}
