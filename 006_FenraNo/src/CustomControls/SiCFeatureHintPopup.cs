/*
 * Content control that carries a feature hint's content, with its visibility state and placement
 * values as dependency properties for its style and for SiCFeatureHintManager. The manager writes
 * IsOpen and IsActive when it closes a hint, turning both to false. It also reads IsActive of
 * every registered hint to check the context bar button. OnApplyTemplate exposes the template's
 * PART_Popup element so callers can reach it.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// The popup that shows a feature hint next to its placement target, moved by the relative
    /// offsets when the core places it.
    /// </summary>
    public class SiCFeatureHintPopup : ContentControl
    {
        /// <summary>
        /// Starts false; the manager's CloseAllVisibleHints picks hints by this value, and closing
        /// sets it back to false.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(SiCFeatureHintPopup), new PropertyMetadata(false));

        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register("IsActive", typeof(bool), typeof(SiCFeatureHintPopup), new PropertyMetadata(false));

        public static readonly DependencyProperty HasArrowProperty =
            DependencyProperty.Register("HasArrow", typeof(bool), typeof(SiCFeatureHintPopup), new PropertyMetadata(true));

        /// <summary>
        /// This flag and the two relative offsets are only stored here; no code in this class reads
        /// them.
        /// </summary>
        public static readonly DependencyProperty IsPositionControlledByCoreProperty =
            DependencyProperty.Register("IsPositionControlledByCore", typeof(bool), typeof(SiCFeatureHintPopup), new PropertyMetadata(false));

        /// <summary>
        /// The default is written as 0.0 because WPF demands a default of the property's exact
        /// type; an int 0 would make registration throw.
        /// </summary>
        public static readonly DependencyProperty RelativeHorizontalOffsetProperty =
            DependencyProperty.Register("RelativeHorizontalOffset", typeof(double), typeof(SiCFeatureHintPopup), new PropertyMetadata(0.0));

        public static readonly DependencyProperty RelativeVerticalOffsetProperty =
            DependencyProperty.Register("RelativeVerticalOffset", typeof(double), typeof(SiCFeatureHintPopup), new PropertyMetadata(0.0));

        public static readonly DependencyProperty PlacementTargetProperty =
            DependencyProperty.Register("PlacementTarget", typeof(FrameworkElement), typeof(SiCFeatureHintPopup), new PropertyMetadata(null));

        static SiCFeatureHintPopup()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCFeatureHintPopup), new FrameworkPropertyMetadata(typeof(SiCFeatureHintPopup)));
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        /// <summary>
        /// Whether the hint may be shown at all.
        /// </summary>
        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        public bool HasArrow
        {
            get { return (bool)GetValue(HasArrowProperty); }
            set { SetValue(HasArrowProperty, value); }
        }

        public bool IsPositionControlledByCore
        {
            get { return (bool)GetValue(IsPositionControlledByCoreProperty); }
            set { SetValue(IsPositionControlledByCoreProperty, value); }
        }

        public double RelativeHorizontalOffset
        {
            get { return (double)GetValue(RelativeHorizontalOffsetProperty); }
            set { SetValue(RelativeHorizontalOffsetProperty, value); }
        }

        public double RelativeVerticalOffset
        {
            get { return (double)GetValue(RelativeVerticalOffsetProperty); }
            set { SetValue(RelativeVerticalOffsetProperty, value); }
        }

        public FrameworkElement PlacementTarget
        {
            get { return (FrameworkElement)GetValue(PlacementTargetProperty); }
            set { SetValue(PlacementTargetProperty, value); }
        }

        /// <summary>
        /// The popup part of the template (PART_Popup), once the template is applied.
        /// </summary>
        public FrameworkElement Popup { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // GetTemplateChild with as yields null when the part is missing or not a
            // FrameworkElement. Since the property is reset on every template change, it never
            // keeps a part of a replaced template.
            Popup = GetTemplateChild("PART_Popup") as FrameworkElement;
        }
    }
}
