/*
 * Attached properties that let XAML flag whether an observed number is below a threshold. Each
 * change of ObservedValue recomputes IsBelowThreshold against the element's current Threshold.
 * Changing Threshold alone does not recompute it, so a new threshold takes effect only with the
 * next ObservedValue change.
 */
using System.Windows;

namespace SiCommonGUI.Helpers
{
    public static class SiCThresholdHelper
    {
        /// <summary>
        /// Defaults to 0.0, so with no threshold set only negative observed values are flagged.
        /// </summary>
        public static readonly DependencyProperty ThresholdProperty =
            DependencyProperty.RegisterAttached("Threshold", typeof(double), typeof(SiCThresholdHelper),
                new UIPropertyMetadata(defaultValue: 0.0));

        /// <summary>
        /// The callback fires only when the value changes, so an observed value that stays at the
        /// 0.0 default never sets IsBelowThreshold, which keeps its false default.
        /// </summary>
        public static readonly DependencyProperty ObservedValueProperty =
            DependencyProperty.RegisterAttached("ObservedValue", typeof(double), typeof(SiCThresholdHelper),
                new UIPropertyMetadata(defaultValue: 0.0, propertyChangedCallback: OnObservedValueChanged));

        public static readonly DependencyProperty IsBelowThresholdProperty =
            DependencyProperty.RegisterAttached("IsBelowThreshold", typeof(bool), typeof(SiCThresholdHelper),
                new UIPropertyMetadata(defaultValue: false));

        public static double GetThreshold(DependencyObject obj)
        {
            return (double)obj.GetValue(ThresholdProperty);
        }
        public static void SetThreshold(DependencyObject obj, double value)
        {
            obj.SetValue(ThresholdProperty, value);
        }

        public static double GetObservedValue(DependencyObject obj)
        {
            return (double)obj.GetValue(ObservedValueProperty);
        }
        public static void SetObservedValue(DependencyObject obj, double value)
        {
            obj.SetValue(ObservedValueProperty, value);
        }
        private static void OnObservedValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            double newObservedValue = (double)e.NewValue;
            // Strict comparison: e.g. threshold 10 gives true for 9.5 and false for 10.
            bool isBelowThreshold = (newObservedValue < GetThreshold(sender));
            sender.SetValue(IsBelowThresholdProperty, isBelowThreshold);
        }

        public static bool GetIsBelowThreshold(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsBelowThresholdProperty);
        }
        /// <summary>
        /// The flag can also be set directly, but the next ObservedValue change overwrites it.
        /// </summary>
        public static void SetIsBelowThreshold(DependencyObject obj, bool value)
        {
            obj.SetValue(IsBelowThresholdProperty, value);
        }
    }
}
