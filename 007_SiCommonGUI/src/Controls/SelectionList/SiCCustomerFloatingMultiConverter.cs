/*
 * Decides whether a selection-list element is shown. It returns Visibility.Visible when the second
 * bound value is null or the first value is marked "FloatingPatient", and Visibility.Hidden
 * otherwise. The first value is either a group of items, checked one by one on the "UUID" key of
 * each item's Data, or a single dynamic model item, checked on its "CameraType" key. ProvideValue
 * returns the instance itself, so the converter can be written inline as a XAML markup extension.
 */
using FenraNo.SelectionList;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCCustomerFloatingMultiConverter : MarkupExtension,IMultiValueConverter
    {
        public object Convert( object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            if( values[ 1 ] == null )
            {
                return Visibility.Visible;
            }

            if( values[ 0 ] is IGrouping<object, SiISelectionListItem> )
            {
                var entryArray = values[ 0 ] as IGrouping<object, SiISelectionListItem>;
                // One matching entry is enough to show the element for the whole group.
                foreach( var entry in entryArray )
                {
                    var dict = ((SiCSelectionListItemDynamicModel)entry).Data;
                    if (dict != null && (string)dict["UUID"] == "FloatingPatient")
                    {
                        return Visibility.Visible;
                    }
                }
            }
            else if( values[ 0 ] is SiCSelectionListItemDynamicModel )
            {
                var dict = ( ( SiCSelectionListItemDynamicModel )values[ 0 ] ).Data;
                if (dict != null && (string)dict["CameraType"] == "FloatingPatient")
                {
                    return Visibility.Visible;
                }
            }
            
            // Hidden keeps the element's layout space, unlike Collapsed.
            return Visibility.Hidden;
        }

        public object[] ConvertBack( object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture )
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue( IServiceProvider serviceProvider )
        {
            return this;
        }
    }
}
