/*
 * Gives the themed toggle button a ContentGeometry that its style can bind to, and keys its
 * default style to this type rather than to SiCToggleButton.
 */
using System.Windows;
using System.Windows.Media;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a toggle button that shows a geometry as its image.
    /// </summary>
    public class SiCImageToggleButton : SiCToggleButton
    {
        public static readonly DependencyProperty ContentGeometryProperty =
            DependencyProperty.Register(
                "ContentGeometry",
                typeof(Geometry),
                typeof(SiCImageToggleButton),
                new FrameworkPropertyMetadata(null));

        static SiCImageToggleButton()
        {
            // The key is set once per type in the static constructor; without it, the key
            // inherited from SiCToggleButton would pick that control's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCImageToggleButton), new FrameworkPropertyMetadata(typeof(SiCImageToggleButton)));
        }

        public Geometry ContentGeometry
        {
            get { return (Geometry)GetValue(ContentGeometryProperty); }
            set { SetValue(ContentGeometryProperty, value); }
        }
    }
}
