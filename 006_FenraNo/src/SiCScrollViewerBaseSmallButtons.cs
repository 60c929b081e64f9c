using System.Windows;

namespace FenraNo
{
    /// <summary>
    /// A scroll viewer with small scroll buttons; it tells where a point of its content lies in
    /// the visible area.
    /// </summary>
    public class SiCScrollViewerBaseSmallButtons : SiCScrollViewerBase
    {
        /// <summary>
        /// <paramref name="point"/> of <paramref name="element"/> relative to the visible area of
        /// the content: negative or beyond <see cref="GetContentRenderSize"/> where it is scrolled
        /// out of sight.
        /// </summary>
        public Point TranslatePointToContent(Point point, UIElement element)
        {
            return element.TranslatePoint(point, ContentArea);
        }

        /// <summary>
        /// The size of the visible area of the content.
        /// </summary>
        public Size GetContentRenderSize()
        {
            return ContentArea.RenderSize;
        }

        private UIElement ContentArea => Template?.FindName("PART_ScrollContentPresenter", this) as UIElement ?? this;
    }
}
