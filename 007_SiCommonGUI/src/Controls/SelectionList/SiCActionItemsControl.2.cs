/*
 * An ItemsControl subclass that only redirects its default style key, so a theme style defined for
 * its own type is used.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCActionItemsControl : ItemsControl
    {
        static SiCActionItemsControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCActionItemsControl), new FrameworkPropertyMetadata(typeof(SiCActionItemsControl)));
        }
    }
}
