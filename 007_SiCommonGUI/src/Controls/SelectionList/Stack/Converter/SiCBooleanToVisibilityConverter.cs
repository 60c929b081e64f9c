/*
 * Maps a bool binding to Visible or Collapsed. It can be used directly in XAML because
 * ProvideValue returns the converter itself, and converting back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    public class SiCBooleanToVisibilityConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                // UnsetValue makes the binding use the target's fallback or default value instead
                // of choosing a visibility for null.
                return DependencyProperty.UnsetValue;
            }

            if ((bool)value)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
