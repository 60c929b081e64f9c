/*
 * Converter that maps each of the four WindowStyle values to a Style held by a
 * SiCWindowStyleToStyleParameter. The parameter arrives as the converter parameter, either
 * directly or inside an ObjectDataProvider. Value, target type and parameter must be non-null and
 * of the exact expected types, or ArgumentException is thrown.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SiCommonGUI.Converters
{
    [ValueConversion(typeof(WindowStyle), typeof(Style))]
    public class SiCWindowStyleToStyleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Variables
            WindowStyle windowStyleValue;
            Style result = null;

            // Parameter Checks
            if (value == null || targetType == null || parameter == null)
            {
                throw new ArgumentException();
            }
            if (value.GetType() != typeof(WindowStyle))
            {
                throw new ArgumentException();
            }
            if (targetType != typeof(Style))
            {
                throw new ArgumentException();
            }

            // Cast
            if (parameter.GetType() == typeof(ObjectDataProvider))
            {
                // Unwrapping happens before the type check, so an ObjectDataProvider holding some
                // other object still ends in ArgumentException.
                parameter = ((ObjectDataProvider)parameter).ObjectInstance;
            }
            if (parameter.GetType() != typeof(SiCWindowStyleToStyleParameter))
            {
                throw new ArgumentException();
            }
            var parameterValue = (SiCWindowStyleToStyleParameter)parameter;
            windowStyleValue = (WindowStyle)value;

            // Set Result
            switch (windowStyleValue)
            {
                case WindowStyle.None:
                    result = parameterValue.NoneStyle;
                    break;
                case WindowStyle.SingleBorderWindow:
                    result = parameterValue.SingleBorderWindowStyle;
                    break;
                case WindowStyle.ThreeDBorderWindow:
                    result = parameterValue.ThreeDBorderWindowStyle;
                    break;
                case WindowStyle.ToolWindow:
                    result = parameterValue.ToolWindowStyle;
                    break;
                default:
                    // Reached only by an undefined numeric value cast to WindowStyle.
                    throw new NotImplementedException();
            }

            // Return
            if (result != null)
            {
                return result;
            }
            else
            {
                // Binding.DoNothing skips the update, so the target keeps its previous Style when
                // no style is configured for the current WindowStyle.
                return Binding.DoNothing;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
