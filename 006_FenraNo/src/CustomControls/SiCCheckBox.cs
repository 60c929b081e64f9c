using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a check box in the theme's style.
    /// </summary>
    public class SiCCheckBox : CheckBox
    {
        static SiCCheckBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCCheckBox), new FrameworkPropertyMetadata(typeof(SiCCheckBox)));
        }
    }
}
