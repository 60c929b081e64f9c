using System;
using System.Globalization;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converts a tile's view model to the resource of its additional information.
    /// </summary>
    public interface SiIItemViewModelToAdditionalResourceConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
