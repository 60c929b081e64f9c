/*
 * An ItemsControl that adds no behavior of its own except selecting a default style for its own
 * type.
 */
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCActionItemPreviewControl : ItemsControl
    {
        static SiCActionItemPreviewControl()
        {
            // Overriding the key makes WPF look up this type's style in the theme instead of using
            // ItemsControl's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCActionItemPreviewControl), new System.Windows.FrameworkPropertyMetadata(typeof(SiCActionItemPreviewControl)));
        }
    }
}
