/*
 * An ItemsControl that adds nothing but its own default style key, so its look comes from a theme
 * style keyed by this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCOrderSelectionCustomerControl : ItemsControl
    {
        static SiCOrderSelectionCustomerControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCOrderSelectionCustomerControl),
                new FrameworkPropertyMetadata(typeof(SiCOrderSelectionCustomerControl)));
        }
    }
}
