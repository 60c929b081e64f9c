/*
 * One-way binding converter that maps a boolean to a KeyboardNavigationMode, so a flag turns
 * keyboard navigation on (Continue) or off (None).
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace SiCommonGUI.Converters
{
    [ValueConversion(typeof(bool), typeof(KeyboardNavigationMode))]
    public class SiCBooleanToKeyboardNavigationModeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Variables
            KeyboardNavigationMode? result;

            // Parameter Checks
            if (value == null || targetType == null)
            {
                // This check and the two below are exact: a null value or target type, a value of
                // any type other than bool, or a target property not typed KeyboardNavigationMode
                // all throw ArgumentException instead of being coerced.
                throw new ArgumentException();
            }
            if (value.GetType() != typeof(bool))
            {
                throw new ArgumentException();
            }
            if (targetType != typeof(KeyboardNavigationMode))
            {
                throw new ArgumentException();
            }

            // Cast and Set Result
            var boolValue = (bool) value;
            if (boolValue)
            {
                result = KeyboardNavigationMode.Continue;
            }
            else
            {
                result = KeyboardNavigationMode.None;
            }

            // Return
            if (result != null)
            {
                return result;
            }
            else
            {
                return Binding.DoNothing;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
