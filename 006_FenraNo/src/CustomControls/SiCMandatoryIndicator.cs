/*
 * Defines a WPF control that draws nothing itself: its look comes from a style keyed to its own
 * type, which can read its two dependency properties, orientation and display pattern. The static
 * constructor sets the default style key and a one-unit border before any instance exists.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Dem Control kann auch ein eigener, beliebiger Style gegeben werden.
    /// </summary>
    public class SiCMandatoryIndicator : Control
    {
        static SiCMandatoryIndicator()
        {
            // Without this override, style lookup would use the base Control key instead of this
            // control's own type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMandatoryIndicator), new FrameworkPropertyMetadata(typeof(SiCMandatoryIndicator)));

            // Only the default changes, so a border thickness set by a style or on the instance
            // still takes precedence.
            BorderThicknessProperty.OverrideMetadata(typeof(SiCMandatoryIndicator), new FrameworkPropertyMetadata(new Thickness(1)));
        }

        #region DependencyProperty

        /// <summary>
        /// The default is Vertical, so an indicator with no explicit value is treated as vertical.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
        DependencyProperty.Register(
            "Orientation",
            typeof(Orientation),
            typeof(SiCMandatoryIndicator),
            new FrameworkPropertyMetadata(Orientation.Vertical));

        /// <summary>
        /// The default pattern is Bar.
        /// </summary>
        public static readonly DependencyProperty StylePatternProperty =
        DependencyProperty.Register(
            "StylePattern",
            typeof(SiEMandatoryIndicatorType),
            typeof(SiCMandatoryIndicator),
            new FrameworkPropertyMetadata(SiEMandatoryIndicatorType.Bar));

        #endregion

        #region Public Properties
        /// <summary>
        /// Horizontale oder vertikale Ausrichtung beim Bar-Indicator
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Horizontale oder vertikale Ausrichtung beim Bar-Indicator")]
        public Orientation Orientation
        {
            // The accessor only forwards to the dependency property, so bindings and styles that
            // set the value bypass this getter and setter.
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }
        /// <summary>
        /// Darstellungsart des Indicators
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Darstellungsart des Indicators")]
        public SiEMandatoryIndicatorType StylePattern
        {
            get { return (SiEMandatoryIndicatorType)GetValue(StylePatternProperty); }
            set { SetValue(StylePatternProperty, value); }
        }
        #endregion
    }
}
