/*
 * Maps a bound value to one of two configured values by comparing it with CompareValue. It maps
 * back only from TrueValue.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace FenraNo.Markup
{
    /// <summary>
    /// Gives <see cref="TrueValue"/> for a value equal to <see cref="CompareValue"/>, else
    /// <see cref="FalseValue"/>.
    /// </summary>
    public class SiCEqualityToValueConverter : IValueConverter
    {
        public object CompareValue { get; set; }

        public object TrueValue { get; set; }

        public object FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The static Equals treats two nulls as equal, so a null CompareValue matches a null
            // value.
            return Equals(value, CompareValue) ? TrueValue : FalseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value other than TrueValue, FalseValue included, writes nothing back, leaving
            // the source as it was.
            return Equals(value, TrueValue) ? CompareValue : Binding.DoNothing;
        }
    }
}
