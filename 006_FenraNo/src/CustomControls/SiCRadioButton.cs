/*
 * A themed radio button with dependency properties its style can read: a text, a flag that places
 * the text outside the check mark, an object with a flag that chooses it over the text, a flag for
 * a quadratic check mark and an optional style pattern. The static constructor keys its default
 * style to this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a radio button in the theme's style.
    /// </summary>
    public class SiCRadioButton : RadioButton
    {
        /// <summary>
        /// What the button shows: a text (inside or outside the check mark) or an object; the
        /// check mark may be drawn quadratic; the style, if any.
        /// </summary>
        public static readonly DependencyProperty ContentTextProperty =
            DependencyProperty.Register(nameof(ContentText), typeof(string), typeof(SiCRadioButton), new FrameworkPropertyMetadata(null));

        public string ContentText
        {
            get { return (string)GetValue(ContentTextProperty); }
            set { SetValue(ContentTextProperty, value); }
        }

        public static readonly DependencyProperty ContentObjectProperty =
            DependencyProperty.Register(nameof(ContentObject), typeof(object), typeof(SiCRadioButton), new FrameworkPropertyMetadata(null));

        public object ContentObject
        {
            get { return GetValue(ContentObjectProperty); }
            set { SetValue(ContentObjectProperty, value); }
        }

        /// <summary>
        /// Defaults to false, and setting ContentObject does not change it, so the caller sets this
        /// flag to choose the object.
        /// </summary>
        public static readonly DependencyProperty IsContentObjectProperty =
            DependencyProperty.Register(nameof(IsContentObject), typeof(bool), typeof(SiCRadioButton), new FrameworkPropertyMetadata(false));

        public bool IsContentObject
        {
            get { return (bool)GetValue(IsContentObjectProperty); }
            set { SetValue(IsContentObjectProperty, value); }
        }

        /// <summary>
        /// Both IsContentTextOutside and IsContentQuadratic default to false.
        /// </summary>
        public static readonly DependencyProperty IsContentTextOutsideProperty =
            DependencyProperty.Register(nameof(IsContentTextOutside), typeof(bool), typeof(SiCRadioButton), new FrameworkPropertyMetadata(false));

        public bool IsContentTextOutside
        {
            get { return (bool)GetValue(IsContentTextOutsideProperty); }
            set { SetValue(IsContentTextOutsideProperty, value); }
        }

        public static readonly DependencyProperty IsContentQuadraticProperty =
            DependencyProperty.Register(nameof(IsContentQuadratic), typeof(bool), typeof(SiCRadioButton), new FrameworkPropertyMetadata(false));

        public bool IsContentQuadratic
        {
            get { return (bool)GetValue(IsContentQuadraticProperty); }
            set { SetValue(IsContentQuadraticProperty, value); }
        }

        /// <summary>
        /// Nullable with a null default, so a button has no style pattern until one is set;
        /// RoundCheck is the only value the enum offers.
        /// </summary>
        public static readonly DependencyProperty StylePatternProperty =
            DependencyProperty.Register(nameof(StylePattern), typeof(SiEStylePatternRadioButton?), typeof(SiCRadioButton), new FrameworkPropertyMetadata(null));

        public SiEStylePatternRadioButton? StylePattern
        {
            get { return (SiEStylePatternRadioButton?)GetValue(StylePatternProperty); }
            set { SetValue(StylePatternProperty, value); }
        }

        /// <summary>
        /// Keying the default style to this type makes WPF look up the theme's style for
        /// SiCRadioButton rather than the one for RadioButton.
        /// </summary>
        static SiCRadioButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCRadioButton), new FrameworkPropertyMetadata(typeof(SiCRadioButton)));
        }
    }
}
