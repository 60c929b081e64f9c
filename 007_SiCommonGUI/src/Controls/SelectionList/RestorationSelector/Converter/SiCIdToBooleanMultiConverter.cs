using FenraNo.Converters;
using FenraNo.Diagnostics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    /// <summary>
    /// Multi value converter to compare selection list item "Id" key and other value
    /// </summary>
    public class SiCIdToBooleanMultiConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// When implemented in a derived class, returns a class that is used to provide the value when inserted in an element tree.
        /// </summary>
        /// <returns>
        /// The value to set on the property where the extension provides the value.
        /// </returns>
        /// <param name="serviceProvider">A class that can provide additional services.</param>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// Returns true, if any item of the given list (values[0]) has the same "Id" as the given element value (values[1])
        /// </summary>
        /// <param name="values">values[0]=list of models (to compare with), values[1]=element value</param>
        /// <param name="targetType">Not used</param>
        /// <param name="parameter">Key to use</param>
        /// <param name="culture">Not used</param>
        /// <returns>True, if found</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns false, never UnsetValue, when the value count is not two or the parameter is
            // not the key name as a string.
            if ((values.Length != 2) || (parameter == null) || !(parameter is string))
            {
                return false;
            }

            IEnumerable<object> itemList;
            object elementValue;

            // The list may be bound at either position; the other value is treated as the element
            // value.
            if (values[0] is IEnumerable<object>)
            {
                itemList = (IEnumerable<object>)values[0];
                elementValue = values[1];
            }
            else if (values[1] is IEnumerable<object>)
            {
                itemList = (IEnumerable<object>)values[1];
                elementValue = values[0];
            }
            else
            {
                return false;
            }

            // A null element value never matches, even against items whose key holds null.
            if ((itemList == null) || (elementValue == null))
            {
                return false;
            }
            
            // Every list item must be a SiCSelectionListItemAutoModel, or the cast throws. Items
            // without the key are skipped.
            foreach (object item in itemList)
            {
                IDictionary<string, object> itemData = ((SiCSelectionListItemAutoModel)item).Data;
                // Object.Equals compares by value for boxed value types, so a boxed int 5 matches
                // another boxed 5.
                if ((itemData.ContainsKey((string)parameter)) && Object.Equals(itemData[(string)parameter], elementValue))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Not supported conversion back.
        /// </summary>
        /// <param name="value">Not used</param>
        /// <param name="targetTypes">Not used</param>
        /// <param name="parameter">Not used</param>
        /// <param name="culture">Not used</param>
        /// <returns>Not used</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
