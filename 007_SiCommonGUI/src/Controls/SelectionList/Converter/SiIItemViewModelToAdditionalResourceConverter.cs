using System;
using System.Globalization;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public interface SiIItemViewModelToAdditionalResourceConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
