using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a tool tip in the theme's style.
    /// </summary>
    public class SiCToolTip : ToolTip
    {
        static SiCToolTip()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCToolTip), new FrameworkPropertyMetadata(typeof(SiCToolTip)));
        }
    }
}
