/*
 * Converter that selects a Style according to a window's WindowState. It reads the Normal,
 * Minimized and Maximized styles from a SiCWindowStateToStyleParameter passed as the converter
 * parameter, directly or through an ObjectDataProvider. A null value, target type or parameter, or
 * a value, target or parameter of the wrong type, throws ArgumentException.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SiCommonGUI.Converters
{
    [ValueConversion(typeof(WindowState), typeof(Style))]
    public class SiCWindowStateToStyleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Variables
            WindowState windowStateValue;
            Style result;

            // Parameter Checks
            if (value == null || targetType == null || parameter == null)
            {
                throw new ArgumentException();
            }
            if (value.GetType() != typeof(WindowState))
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
                // A parameter supplied through an ObjectDataProvider is replaced by the object the
                // provider holds, before the type test.
                parameter = ((ObjectDataProvider)parameter).ObjectInstance;
            }
            // The type must match exactly; a subclass of SiCWindowStateToStyleParameter is
            // rejected.
            if (parameter.GetType() != typeof(SiCWindowStateToStyleParameter))
            {
                throw new ArgumentException();
            }
            var parameterValue = (SiCWindowStateToStyleParameter)parameter;
            windowStateValue = (WindowState)value;

            // Set Result
            switch (windowStateValue)
            {
                case WindowState.Normal:
                    result = parameterValue.NormalStyle;
                    break;
                case WindowState.Minimized:
                    result = parameterValue.MinimizedStyle;
                    break;
                case WindowState.Maximized:
                    result = parameterValue.MaximizedStyle;
                    break;
                default:
                    // Only an undefined numeric value cast to WindowState reaches this.
                    throw new NotImplementedException();
            }

            // Return
            if (result != null)
            {
                return result;
            }
            else
            {
                // A null style for the current state returns Binding.DoNothing, so the target
                // keeps the Style it had before the state changed.
                return Binding.DoNothing;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
