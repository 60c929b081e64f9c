using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.CompactParameters
{
    /// <summary>
    /// Shows the compact parameters of a parameter group, with an animation of the parameter
    /// picked: the animated content's style is the resource named by the parameter.
    /// </summary>
    public class SiCCompactParametersControl : ContentControl
    {
        public static readonly DependencyProperty AnimatedControlStyleProperty =
            DependencyProperty.Register(nameof(AnimatedControlStyle), typeof(Style), typeof(SiCCompactParametersControl), new FrameworkPropertyMetadata(null));

        static SiCCompactParametersControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCCompactParametersControl), new FrameworkPropertyMetadata(typeof(SiCCompactParametersControl)));
        }

        /// <summary>
        /// The style of the animated content; null while none is found.
        /// </summary>
        public Style AnimatedControlStyle
        {
            get { return (Style)GetValue(AnimatedControlStyleProperty); }
            set { SetValue(AnimatedControlStyleProperty, value); }
        }

        public void SetAnimatedControlStyle(object resourceKey)
        {
            AnimatedControlStyle = TryFindResource(resourceKey) as Style;
        }
    }
}
