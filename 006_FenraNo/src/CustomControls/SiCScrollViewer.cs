using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a scroll viewer in the theme's style.
    /// </summary>
    public class SiCScrollViewer : ScrollViewer
    {
        static SiCScrollViewer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCScrollViewer), new FrameworkPropertyMetadata(typeof(SiCScrollViewer)));
        }
    }
}
