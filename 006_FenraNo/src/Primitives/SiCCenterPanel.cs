/*
 * Stacks all children on one another, each at its desired size, centered in the space the panel
 * gets.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenraNo.Primitives
{
    /// <summary>
    /// A panel that places each child at its own size in its center.
    /// </summary>
    public class SiCCenterPanel : Panel
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            Size size = new Size();
            foreach (UIElement child in InternalChildren)
            {
                // Each child is measured against the whole available size, and the panel asks for
                // the largest width and the largest height; children of 40×10 and 20×30 give
                // 40×30.
                child.Measure(availableSize);
                size.Width = System.Math.Max(size.Width, child.DesiredSize.Width);
                size.Height = System.Math.Max(size.Height, child.DesiredSize.Height);
            }
            return size;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (UIElement child in InternalChildren)
            {
                Size desired = child.DesiredSize;
                // The offset is half the leftover space. A child larger than the panel gets a
                // negative offset: 100 wide in 60 sits at -20.
                child.Arrange(new Rect(new Point((finalSize.Width - desired.Width) / 2, (finalSize.Height - desired.Height) / 2), desired));
            }
            return finalSize;
        }
    }
}
