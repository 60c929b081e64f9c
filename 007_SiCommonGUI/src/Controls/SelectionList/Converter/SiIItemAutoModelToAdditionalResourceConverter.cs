/*
 * Declares one Convert method with the parameters of IValueConverter.Convert, without ConvertBack.
 */
using System;
using System.Globalization;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public interface SiIItemAutoModelToAdditionalResourceConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
