/*
 * Decides whether a bridge element counts as selected by comparing three bridge ids: the set main
 * id, the main id and the element's id. Each id is turned into a string, with null becoming empty.
 * Only one-way binding is supported, because ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    public class SiCBridgeItemsToSelectedConverter : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length != 3)
            {
                return false;
            }
            string setMainBridgeId = values[0] != null ? values[0].ToString() : string.Empty;
            string mainBridgeId = values[1] != null ? values[1].ToString() : string.Empty;
            string elementBridgeId = values[2] != null ? values[2].ToString() : string.Empty;
            // An element outside the set main bridge is never selected, whatever the main id is;
            // for example, element "B" with set "A" gives false.
            if (elementBridgeId != setMainBridgeId)
            {
                return false;
            }
            if (setMainBridgeId == mainBridgeId)
            {
                return true;
            }
            // An empty main id also counts as selected, so set "A", element "A" and a null main id
            // give true.
            if (mainBridgeId == string.Empty)
            {
                return true;
            }
            // A matching element and set with a different, non-empty main id gives UnsetValue,
            // which leaves the result to the binding's fallback.
            return DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
