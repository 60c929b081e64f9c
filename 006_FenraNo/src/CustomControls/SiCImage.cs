using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents an image in the theme's style.
    /// </summary>
    public class SiCImage : Image
    {
        static SiCImage()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCImage), new FrameworkPropertyMetadata(typeof(SiCImage)));
        }
    }
}
