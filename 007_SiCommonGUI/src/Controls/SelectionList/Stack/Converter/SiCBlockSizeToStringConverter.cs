/*
 * Formats a block size as a number rounded to two decimals. It can be written inline in XAML
 * because ProvideValue returns the converter itself, and it only converts one way.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    public class SiCBlockSizeToStringConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                // Null gets this fixed placeholder text instead of a number.
                return "0.0  ";
            }

            float rVal;
            // The value must be a boxed float; it is rounded to two places and parsed again, so
            // 3.14159f becomes "3.14". If the parse fails, rVal stays 0.
            float.TryParse(Math.Round((float)value, 2).ToString(), out rVal);
            return string.Format("{0}", rVal);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
