using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a list box in the theme's style.
    /// </summary>
    public class SiCListBox : ListBox
    {
        static SiCListBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCListBox), new FrameworkPropertyMetadata(typeof(SiCListBox)));
        }
    }
}
