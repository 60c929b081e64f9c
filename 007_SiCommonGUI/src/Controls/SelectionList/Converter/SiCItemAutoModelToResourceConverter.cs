using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converts an item auto model with the tile converter that the factory selects for its type.
    /// </summary>
    public class SiCItemAutoModelToResourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var item = value as SiCSelectionListItemAutoModel;
            if (item == null)
            {
                return DependencyProperty.UnsetValue;
            }

            return SiCItemAutoModelToResourceConverterFactory.CreateConverter(item).Convert(value, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
