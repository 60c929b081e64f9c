using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace FenraNo.DragDrop
{
    /// <summary>
    /// The picture that follows the pointer while an element is dragged: the given content, or
    /// a picture of the dragged element.
    /// </summary>
    public class SiCDefaultDragDropAdorner : ContentControl
    {
        public SiCDefaultDragDropAdorner(UIElement dragSource, bool hideDragSource, double opacity, UIElement content, Size size)
        {
            DragSource = dragSource;
            HideDragSource = hideDragSource;
            Opacity = opacity;
            Width = size.Width;
            Height = size.Height;
            IsHitTestVisible = false;
            Content = content ?? new Rectangle { Fill = new VisualBrush(dragSource) };
        }

        public UIElement DragSource { get; private set; }

        /// <summary>
        /// Whether the dragged element is hidden while the picture is shown.
        /// </summary>
        public bool HideDragSource { get; private set; }
    }
}
