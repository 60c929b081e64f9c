using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a text box in the theme's style.
    /// </summary>
    public class SiCTextBox : TextBox
    {
        static SiCTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTextBox), new FrameworkPropertyMetadata(typeof(SiCTextBox)));
        }
    }
}
