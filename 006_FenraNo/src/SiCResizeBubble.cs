using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace FenraNo
{
    /// <summary>
    /// A bubble the user resizes by dragging it: its size follows the drag, and
    /// <see cref="SizeChangedByUser"/> is raised when the drag ends.
    /// </summary>
    public class SiCResizeBubble : Thumb
    {
        public SiCResizeBubble()
        {
            DragDelta += OnDragDelta;
            DragCompleted += (sender, e) => SizeChangedByUser?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised after the user resized the bubble.
        /// </summary>
        public event EventHandler SizeChangedByUser;

        /// <summary>
        /// Whether the user resized the bubble since its size was last set anew.
        /// </summary>
        public bool IsDragged { get; private set; }

        /// <summary>
        /// Gives the bubble <paramref name="size"/>, keeping <paramref name="topBottomMargin"/>
        /// above and below it. <paramref name="isNewSession"/> starts a new session: the size
        /// counts as not dragged by the user until the next drag.
        /// </summary>
        public void SetRealSize(Size size, bool isNewSession, int topBottomMargin = 0)
        {
            Width = size.Width;
            Height = size.Height;
            Margin = new Thickness(Margin.Left, topBottomMargin, Margin.Right, topBottomMargin);
            if (isNewSession)
            {
                IsDragged = false;
            }
        }

        private void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            Width = Math.Max(MinWidth, ActualWidth + e.HorizontalChange);
            Height = Math.Max(MinHeight, ActualHeight + e.VerticalChange);
            IsDragged = true;
        }
    }
}
