/*
 * Provides an ItemsControl whose static constructor overrides the default style key, so a theme
 * style keyed by this type applies.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCActionItemsControl : ItemsControl
    {
        public SiCActionItemsControl()
        {
            
        }

        static SiCActionItemsControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCActionItemsControl), new FrameworkPropertyMetadata(typeof(SiCActionItemsControl)));
        }
    }
}
