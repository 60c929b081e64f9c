using System.Windows;
using System.Windows.Controls.Primitives;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a toggle button in the theme's style.
    /// </summary>
    public class SiCToggleButton : ToggleButton
    {
        static SiCToggleButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCToggleButton), new FrameworkPropertyMetadata(typeof(SiCToggleButton)));
        }
    }
}
