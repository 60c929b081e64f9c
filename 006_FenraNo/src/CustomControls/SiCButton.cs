using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a button in the theme's style.
    /// </summary>
    public class SiCButton : Button
    {
        static SiCButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCButton), new FrameworkPropertyMetadata(typeof(SiCButton)));
        }
    }
}
