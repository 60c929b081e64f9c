/*
 * Shows a control only for tooth numbers. A parsable number that is a tooth gives Visible; any
 * other number gives Hidden, which still reserves layout space; and an unparsable value gives
 * Collapsed.
 */
using SiCommonGUI.Managers;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    public class SiCToothNumberToVisibilityConverterExtension : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int val;
            // The value is formatted to text first, so both ints and numeric strings parse; null
            // formats to empty text and ends as Collapsed.
            if (int.TryParse(String.Format("{0}", value), out val))
            {
                return SiCOdontogramManager.IsTooth(val) ? Visibility.Visible : Visibility.Hidden;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
