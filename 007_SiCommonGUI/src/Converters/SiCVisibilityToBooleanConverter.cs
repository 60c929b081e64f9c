/*
 * One-way converter that turns a Visibility into a boolean: true only for Visible, false for
 * Hidden or Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SiCommonGUI.Converters
{
    [ValueConversion(typeof(Visibility), typeof(bool))]
    public class SiCVisibilityToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Variables
            Visibility visibilityValue;
            bool? result;

            // Parameter Checks
            if (value == null || targetType == null)
            {
                // Checks are exact: a null value, a value not boxed as Visibility, or a target
                // property not typed exactly bool throws ArgumentException. A nullable bool target
                // such as a ToggleButton's IsChecked, whose type is bool?, is rejected too.
                throw new ArgumentException();
            }
            if (value.GetType() != typeof(Visibility))
            {
                throw new ArgumentException();
            }
            if (targetType != typeof(bool))
            {
                throw new ArgumentException();
            }

            // Cast
            visibilityValue = (Visibility)value;

            // Set Result
            switch (visibilityValue)
            {
                case Visibility.Collapsed:
                    result = false;
                    break;
                case Visibility.Hidden:
                    result = false;
                    break;
                case Visibility.Visible:
                    result = true;
                    break;
                default:
                    // An undefined numeric value cast to Visibility throws here rather than
                    // mapping to false.
                    throw new NotImplementedException();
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
