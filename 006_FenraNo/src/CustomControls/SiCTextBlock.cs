using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a text block in the theme's style.
    /// </summary>
    public class SiCTextBlock : TextBlock
    {
        static SiCTextBlock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTextBlock), new FrameworkPropertyMetadata(typeof(SiCTextBlock)));
        }
    }
}
