/*
 * Context menu entry styled by its own type's theme style, with a bool dependency property the
 * style can read to draw a separator above it.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents an entry of a context menu, with an optional separator above it.
    /// </summary>
    public class SiCContextMenuItem : MenuItem
    {
        public static readonly DependencyProperty IsSeparatorVisibleProperty =
            DependencyProperty.Register(
                "IsSeparatorVisible",
                typeof(bool),
                typeof(SiCContextMenuItem),
                new FrameworkPropertyMetadata(false));

        static SiCContextMenuItem()
        {
            // Without this override the entry would look up MenuItem's default style instead of
            // one keyed to this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCContextMenuItem), new FrameworkPropertyMetadata(typeof(SiCContextMenuItem)));
        }

        public bool IsSeparatorVisible
        {
            get { return (bool)GetValue(IsSeparatorVisibleProperty); }
            set { SetValue(IsSeparatorVisibleProperty, value); }
        }
    }
}
