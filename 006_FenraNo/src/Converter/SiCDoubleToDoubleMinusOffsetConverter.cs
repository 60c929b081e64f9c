using System;
using System.Globalization;
using System.Windows.Data;

namespace FenraNo.Converter
{
    /// <summary>
    /// Converts a number into the number less the offset given as the converter parameter.
    /// </summary>
    public class SiCDoubleToDoubleMinusOffsetConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToDouble(value, culture) - System.Convert.ToDouble(parameter ?? 0, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToDouble(value, culture) + System.Convert.ToDouble(parameter ?? 0, culture);
        }
    }
}
