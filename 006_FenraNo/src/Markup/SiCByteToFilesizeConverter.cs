/*
 * Turns a byte count into a readable size for a one-way binding, dividing by 1024 until the number
 * fits its unit.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace FenraNo.Markup
{
    /// <summary>
    /// Writes a number of bytes as a file size, e.g. 1536 as "1.5 KB".
    /// </summary>
    public class SiCByteToFilesizeConverter : IValueConverter
    {
        private static readonly string[] _units = { "B", "KB", "MB", "GB", "TB" };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double size = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            int unit = 0;
            // Example: 1536 becomes 1.5 after one division, giving "KB". The check uses the
            // absolute value, so negative counts scale too. Values past TB stay in TB.
            while (Math.Abs(size) >= 1024 && unit < _units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            // The format "0.#" shows at most one decimal, so 1023 stays "1023 B".
            return string.Format(culture ?? CultureInfo.CurrentCulture, "{0:0.#} {1}", size, _units[unit]);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
