/*
 * Converter that selects one of three Styles according to a Visibility value. The styles come from
 * a SiCVisibilityToStyleParameter given as the converter parameter, either directly or wrapped in
 * an ObjectDataProvider. A null value, target type or parameter, and any value or target of the
 * wrong type, throw ArgumentException.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SiCommonGUI.Converters
{
    [ValueConversion(typeof(Visibility), typeof(Style))]
    public class SiCVisibilityToStyleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Variables
            Visibility visibilityValue;
            Style result;

            // Parameter Checks
            if (value == null || targetType == null || parameter == null)
            {
                throw new ArgumentException();
            }
            if (value.GetType() != typeof(Visibility))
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
                // The ObjectDataProvider is unwrapped to its ObjectInstance before the type test,
                // so a parameter declared through such a provider resource also works.
                parameter = ((ObjectDataProvider) parameter).ObjectInstance;
            }
            // The type test is exact, so a subclass of SiCVisibilityToStyleParameter is rejected
            // with ArgumentException.
            if (parameter.GetType() != typeof(SiCVisibilityToStyleParameter))
            {
                throw new ArgumentException();
            }
            var parameterValue = (SiCVisibilityToStyleParameter)parameter;
            visibilityValue = (Visibility)value;

            // Set Result
            switch (visibilityValue)
            {
                case Visibility.Collapsed:
                    result = parameterValue.CollapsedStyle;
                    break;
                case Visibility.Hidden:
                    result = parameterValue.HiddenStyle;
                    break;
                case Visibility.Visible:
                    result = parameterValue.VisibleStyle;
                    break;
                default:
                    throw new NotImplementedException();
            }

            // Return
            if (result != null)
            {
                return result;
            }
            else
            {
                // Binding.DoNothing makes the binding skip the update, so a style left null keeps
                // whatever Style the target already has.
                return Binding.DoNothing;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
