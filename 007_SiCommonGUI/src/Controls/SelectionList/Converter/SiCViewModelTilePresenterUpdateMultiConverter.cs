using System;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using FenraNo.SelectionList;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converts a selection list item using the converter
    /// selected by the converter factory for that item.
    /// </summary>
    public class SiCViewModelTilePresenterUpdateMultiConverter : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // At least two values are needed: the update source tile type and then the item.
            if (values == null || values.Length < 2)
                return DependencyProperty.UnsetValue;

            string tileType = values[0] as string; //values[0]: UpdateSource
            // A missing tile type collapses the target. This is only meaningful for Visibility
            // bindings, and other target types receive a Visibility value.
            if (tileType == null)
                return Visibility.Collapsed;
            
            // Get the converter of the ViewModel using the converter factory
            SiISelectionListItem iVMItem = values[1] as SiISelectionListItem;

            if (iVMItem != null)
            {
                // The factory chooses the converter by item type, so tiles of different types in
                // one list each get matching resources.
                SiIItemViewModelToResourceConverter converter = SiCItemViewModelToResourceConverterFactory.CreateConverter(iVMItem);

                // Break if conversion not possible i.e. conveter not defined
                if (converter == null)
                    return DependencyProperty.UnsetValue;
                else                    
                    // converter convert values to special equipment type source
                    return converter.Convert(values[1], targetType, parameter, culture);
                               
            }
            // An item that does not implement SiISelectionListItem yields UnsetValue.
            return DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
