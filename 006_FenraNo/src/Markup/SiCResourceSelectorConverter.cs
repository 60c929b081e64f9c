using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace FenraNo.Markup
{
    /// <summary>
    /// Gives the application resource whose key is the value put into a key format, e.g. the
    /// value Scan with the format "IDS_{0}" gives the resource IDS_Scan; null if there is none.
    /// </summary>
    public class SiCResourceSelectorConverter : IValueConverter
    {
        private readonly string _keyFormat;

        public SiCResourceSelectorConverter(string keyFormat)
        {
            _keyFormat = keyFormat;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Application.Current?.TryFindResource(string.Format(_keyFormat, value));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
