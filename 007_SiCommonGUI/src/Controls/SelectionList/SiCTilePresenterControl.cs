/*
 * A WPF control whose one state, the StylePattern dependency property, defaults to the vertical
 * icon list pattern; its look comes from the default style keyed by its own type.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// A tile of a tile presenter container, shown in the style pattern of its container.
    /// </summary>
    public class SiCTilePresenterControl : Control
    {
        public static readonly DependencyProperty StylePatternProperty =
            DependencyProperty.Register("StylePattern", typeof(SiETilePresenterStyle), typeof(SiCTilePresenterControl),
                new FrameworkPropertyMetadata(SiETilePresenterStyle.eTPS_IconListVertical));

        static SiCTilePresenterControl()
        {
            // This makes WPF look up the theme style keyed by SiCTilePresenterControl rather than
            // the one of the Control base type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTilePresenterControl), new FrameworkPropertyMetadata(typeof(SiCTilePresenterControl)));
        }

        public SiETilePresenterStyle StylePattern
        {
            get { return (SiETilePresenterStyle)GetValue(StylePatternProperty); }
            set { SetValue(StylePatternProperty, value); }
        }
    }
}
