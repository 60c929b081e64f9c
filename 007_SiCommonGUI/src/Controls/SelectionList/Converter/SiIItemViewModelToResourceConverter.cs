/*
 * Declares one Convert method shaped like IValueConverter.Convert; the view model factory returns
 * this type.
 */
using System;
using System.Globalization;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public interface SiIItemViewModelToResourceConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
