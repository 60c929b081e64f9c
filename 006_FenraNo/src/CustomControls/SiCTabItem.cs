using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a selectable item inside a <see cref="SiCTabControl"/>.
    /// </summary>
    public class SiCTabItem : TabItem
    {
        static SiCTabItem()
        {
            // Makes the theme's SiCTabItem style the default instead of the TabItem one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTabItem), new FrameworkPropertyMetadata(typeof(SiCTabItem)));
        }
    }
}
