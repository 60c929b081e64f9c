/*
 * A separator control made only of dependency properties for its style to read: orientation, a
 * fill strategy for its shape, a connector direction, a style pattern, a glow spread and a color.
 * Its code draws nothing itself. The static constructor keys its default style to this type, so
 * the theme's style for the separator applies.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FenraNo.CustomControls.Shapes;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// The separator between the items of a list; it may lead as a connector to another element.
    /// </summary>
    public class SiCSeparator : Control
    {
        /// <summary>
        /// Horizontal by default; none of these properties carries layout flags, so a change does
        /// not by itself invalidate measure or arrange.
        /// </summary>
        public static readonly DependencyProperty CurrentOrientationProperty =
            DependencyProperty.Register("CurrentOrientation", typeof(Orientation), typeof(SiCSeparator), new PropertyMetadata(Orientation.Horizontal));

        /// <summary>
        /// The default is the enum value zero, which is the first member unless the members are
        /// given explicit values.
        /// </summary>
        public static readonly DependencyProperty CurrentShapeFillStrategyProperty =
            DependencyProperty.Register("CurrentShapeFillStrategy", typeof(SiESeparatorFillStrategy), typeof(SiCSeparator), new PropertyMetadata(default(SiESeparatorFillStrategy)));

        public static readonly DependencyProperty ConnectorDirectionProperty =
            DependencyProperty.Register("ConnectorDirection", typeof(SiEConnectorDirection), typeof(SiCSeparator), new PropertyMetadata(default(SiEConnectorDirection)));

        /// <summary>
        /// The default is zero, which is eSPS_IconListVerticalDifferentBackground, the only member,
        /// so an unset separator has that pattern.
        /// </summary>
        public static readonly DependencyProperty StylePatternProperty =
            DependencyProperty.Register("StylePattern", typeof(SiEStylePatternSeparator), typeof(SiCSeparator), new PropertyMetadata(default(SiEStylePatternSeparator)));

        /// <summary>
        /// Zero by default, so there is no glow spread unless one is set.
        /// </summary>
        public static readonly DependencyProperty MaxGlowSpreadProperty =
            DependencyProperty.Register("MaxGlowSpread", typeof(double), typeof(SiCSeparator), new PropertyMetadata(0.0));

        /// <summary>
        /// default(Color) has all channels zero, a fully transparent black, until a style or a
        /// caller sets it.
        /// </summary>
        public static readonly DependencyProperty UsedColorProperty =
            DependencyProperty.Register("UsedColor", typeof(Color), typeof(SiCSeparator), new PropertyMetadata(default(Color)));

        static SiCSeparator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCSeparator), new FrameworkPropertyMetadata(typeof(SiCSeparator)));
        }

        public Orientation CurrentOrientation
        {
            get { return (Orientation)GetValue(CurrentOrientationProperty); }
            set { SetValue(CurrentOrientationProperty, value); }
        }

        public SiESeparatorFillStrategy CurrentShapeFillStrategy
        {
            get { return (SiESeparatorFillStrategy)GetValue(CurrentShapeFillStrategyProperty); }
            set { SetValue(CurrentShapeFillStrategyProperty, value); }
        }

        public SiEConnectorDirection ConnectorDirection
        {
            get { return (SiEConnectorDirection)GetValue(ConnectorDirectionProperty); }
            set { SetValue(ConnectorDirectionProperty, value); }
        }

        /// <summary>
        /// Not nullable, unlike the style patterns of SiCModalWindow and SiCRadioButton, so it
        /// always holds a value.
        /// </summary>
        public SiEStylePatternSeparator StylePattern
        {
            get { return (SiEStylePatternSeparator)GetValue(StylePatternProperty); }
            set { SetValue(StylePatternProperty, value); }
        }

        /// <summary>
        /// How far the glow of the separator may spread.
        /// </summary>
        public double MaxGlowSpread
        {
            get { return (double)GetValue(MaxGlowSpreadProperty); }
            set { SetValue(MaxGlowSpreadProperty, value); }
        }

        /// <summary>
        /// The color the separator is drawn in.
        /// </summary>
        public Color UsedColor
        {
            get { return (Color)GetValue(UsedColorProperty); }
            set { SetValue(UsedColorProperty, value); }
        }
    }
}
