using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace FenraNo.Markup
{
    /// <summary>
    /// Gives the resource whose key is the value put into <see cref="ResourceKeyFormat"/>: with
    /// "IDS_{0}" the text resource named after an enum value. Null gives null, as does a key that
    /// no resource has.
    /// </summary>
    public class SiCResourceSelectorConverter : IValueConverter
    {
        public SiCResourceSelectorConverter(string resourceKeyFormat)
        {
            ResourceKeyFormat = resourceKeyFormat;
        }

        public string ResourceKeyFormat { get; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            return Application.Current?.TryFindResource(string.Format(ResourceKeyFormat, value));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
