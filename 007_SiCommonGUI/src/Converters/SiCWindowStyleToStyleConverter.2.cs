namespace SiCommonGUI.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Converts from one window style to style
    /// </summary>
    [ValueConversion(typeof(WindowStyle), typeof(Style))]
    public class SiCWindowStyleToStyleConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">WindowStyle</param>
        /// <param name="targetType">The type of the target property, must be Style.</param>
        /// <param name="parameter">A SiCWindowStyleToStyleParameter, or an ObjectDataProvider whose ObjectInstance is one</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// The style of the parameter that matches the window style (NoneStyle, SingleBorderWindowStyle, ThreeDBorderWindowStyle or ToolWindowStyle),
        /// or Binding.DoNothing if that style is not set.
        /// </returns>
        /// <exception cref="System.ArgumentException">value, targettype and parameter must not be null</exception>
        /// <exception cref="System.ArgumentException">value must be of type WindowStyle</exception>
        /// <exception cref="System.ArgumentException">target type must be Style</exception>
        /// <exception cref="System.ArgumentException">parameter must be of type SiCWindowStyleToStyleParameter</exception>
        /// <exception cref="System.NotImplementedException"></exception>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any missing argument throws before type checks, so a binding without
            // ConverterParameter fails instead of returning a default style.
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

            // The parameter may be given through an ObjectDataProvider, which is unwrapped to its
            // instance first.
            if (parameter.GetType() == typeof(ObjectDataProvider))
            {
                parameter = ((ObjectDataProvider)parameter).ObjectInstance;
            }

            // Exact type comparison: a subclass of SiCWindowStyleToStyleParameter is rejected.
            if (parameter.GetType() != typeof(SiCWindowStyleToStyleParameter))
            {
                throw new ArgumentException();
            }

            Style to;

            switch ((WindowStyle)value)
            {
                case WindowStyle.None:
                    {
                        to = (parameter as SiCWindowStyleToStyleParameter).NoneStyle;
                    }
                    break;
                case WindowStyle.SingleBorderWindow:
                    {
                        to = (parameter as SiCWindowStyleToStyleParameter).SingleBorderWindowStyle;
                    }
                    break;
                case WindowStyle.ThreeDBorderWindow:
                    {
                        to = (parameter as SiCWindowStyleToStyleParameter).ThreeDBorderWindowStyle;
                    }
                    break;
                case WindowStyle.ToolWindow:
                    {
                        to = (parameter as SiCWindowStyleToStyleParameter).ToolWindowStyle;
                    }
                    break;
                default:
                    {
                        throw new NotImplementedException();
                    }
            }

            if (to != null)
            {
                return to;
            }
            else
            {
                // Binding.DoNothing leaves the target's current style in place when no style is
                // set for this window style.
                return Binding.DoNothing;
            }
        }

        /// <summary>
        /// n.i.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
