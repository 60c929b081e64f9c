using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a radio button in the theme's style.
    /// </summary>
    public class SiCRadioButton : RadioButton
    {
        static SiCRadioButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCRadioButton), new FrameworkPropertyMetadata(typeof(SiCRadioButton)));
        }
    }
}
