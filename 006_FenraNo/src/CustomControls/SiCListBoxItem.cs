using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a list box item in the theme's style.
    /// </summary>
    public class SiCListBoxItem : ListBoxItem
    {
        static SiCListBoxItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCListBoxItem), new FrameworkPropertyMetadata(typeof(SiCListBoxItem)));
        }
    }
}
