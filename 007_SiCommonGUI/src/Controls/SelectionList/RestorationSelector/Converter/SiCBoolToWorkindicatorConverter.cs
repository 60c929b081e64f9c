/*
 * Maps a boolean binding value to a notification state: true becomes NotificationStates.Working.
 * Because the class is a markup extension that returns itself, XAML can use it inline without a
 * resource entry.
 */
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controls;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    public class SiCBoolToWorkindicatorConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool && ((bool)value == true))
            {
                return NotificationStates.Working;
            }
            // False, null and non-bool values give UnsetValue, so the binding uses its fallback
            // value instead of a state.
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
