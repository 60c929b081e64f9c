/*
 * Converter that inverts visibility for a binding: Visible maps to a hidden state, and Hidden or
 * Collapsed map to Visible. The converter parameter decides whether that hidden state is Hidden or
 * Collapsed. The value and the target type must both be exactly Visibility. Only the forward
 * direction is supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SiCommonGUI.Converters
{
    [ValueConversion(typeof(Visibility), typeof(Visibility))]
    public class SiCVisibilityInverterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Variables
            Visibility visibilityValue;

            // Parameter Checks
            if (value == null || targetType == null)
            {
                // A null value or target type, a value not boxed as Visibility, or a target
                // property of another type all throw ArgumentException.
                throw new ArgumentException();
            }
            if (value.GetType() != typeof(Visibility))
            {
                throw new ArgumentException();
            }
            if (targetType != typeof(Visibility))
            {
                throw new ArgumentException();
            }

            // Initializing
            object result;

            // Cast
            visibilityValue = (Visibility)value;

            // Set Result
            switch (visibilityValue)
            {
                case Visibility.Collapsed:
                    result = Visibility.Visible;
                    break;
                case Visibility.Hidden:
                    result = Visibility.Visible;
                    break;
                case Visibility.Visible:
                    // The parameter's text is matched case-insensitively as a substring, so
                    // "Hidden", "hidden" or "KeepHidden" all give Hidden; anything else, including
                    // no parameter, gives Collapsed.
                    if (parameter != null && parameter.ToString().ToLower().Contains(Enum.GetName(typeof(Visibility), Visibility.Hidden).ToLower()))
                    {
                        result = Visibility.Hidden;
                    }
                    else if (parameter != null && parameter.ToString().ToLower().Contains(Enum.GetName(typeof(Visibility), Visibility.Collapsed).ToLower()))
                    {
                        result = Visibility.Collapsed;
                    }
                    else
                    {
                        result = Visibility.Collapsed;
                    }
                    break;
                default:
                    // Only reached by an undefined numeric value cast to Visibility.
                    throw new NotImplementedException();
            }

            // Return
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
