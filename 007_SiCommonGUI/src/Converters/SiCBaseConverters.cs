/*
 * Two XAML converters that are also markup extensions. The first turns colour text into a
 * SolidColorBrush. The second reformats compact or dashed date strings for display, and on the way
 * back rewrites edited date text in the short-date pattern. Both return themselves from
 * ProvideValue, so XAML can place them inline in a binding without a resource entry. When input
 * can't be parsed, they return DependencyProperty.UnsetValue or an empty string instead of
 * throwing.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace SiCommonGUI.Converters
{
    public class SiCStringToColorBrushConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or empty text yields UnsetValue, which makes the binding use its FallbackValue
            // or the target's default.
            if (value == null || string.IsNullOrEmpty(value.ToString()))
            {
                return DependencyProperty.UnsetValue;
            }

            try
            {
                // ColorConverter accepts named colours and hex forms, so "Red" or "#80FF0000" both
                // give a brush; any text it rejects throws and ends in the catch below.
                var brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(value.ToString()));
                return brush;
            }
            catch (Exception)
            {
                return DependencyProperty.UnsetValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    [ValueConversion(typeof(string), typeof(string))]
    public class SiCStringToDateStringConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // Parsing and formatting use the thread's current culture, not the culture the
                // binding passes in.
                var cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
                DateTime result;
                // Formats are tried in this order: eight digits, then fourteen digits with a time
                // part, then the dashed form. Matching is exact with no whitespace allowed, so a
                // value with a trailing space matches none of them.
                var res = DateTime.TryParseExact(value.ToString(), "yyyyMMdd", cultureInfo, DateTimeStyles.None, out result);
                if (res)
                {
                    if (parameter != null && parameter is string)
                    {
                        // The parameter is used as a composite format string with the date as
                        // argument 0, so it needs a placeholder such as {0:dd.MM.yyyy}; plain
                        // dd.MM.yyyy would come back as that literal text.
                        return string.Format(cultureInfo, parameter as string, result);
                    }
                    return string.Format(cultureInfo, "{0:d}", result);
                }
                res = DateTime.TryParseExact(value.ToString(), "yyyyMMddHHmmss", cultureInfo, DateTimeStyles.None, out result);
                if (res)
                {
                    if (parameter != null && parameter is string)
                    {
                        return string.Format(cultureInfo, parameter as string, result);
                    }
                    // With a time part, the default is the general pattern: short date plus long
                    // time.
                    return string.Format(cultureInfo, "{0:G}", result);
                }
                res = DateTime.TryParseExact(value.ToString(), "yyyy-MM-dd", cultureInfo, DateTimeStyles.None, out result);
                if (res)
                {
                    if (parameter != null && parameter is string)
                    {
                        return string.Format(cultureInfo, parameter as string, result);
                    }
                    return string.Format(cultureInfo, "{0:d}", result);
                }
                // Non-null text that matches no format shows as empty, while a null value returns
                // UnsetValue.
                return String.Empty;
            }
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var str = value.ToString();
            var cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
            DateTime result;
            // Edited text is parsed with the culture's short-date pattern and returned as a string
            // in that same pattern, not in any of the input formats above; text that fails to
            // parse is returned unchanged.
            var res = DateTime.TryParseExact(str, "d", cultureInfo, DateTimeStyles.None, out result);
            if (res)
            {
                return String.Format(cultureInfo, "{0:d}", result);
            }
            return str;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
