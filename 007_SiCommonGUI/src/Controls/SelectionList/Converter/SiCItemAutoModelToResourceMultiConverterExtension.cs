using System;
using System.Linq;
using System.Text;
using System.Windows.Data;
using SiCommonGUI.Controls.SelectionList.Converter;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Multi value converter returning the first resource converted from the given values.
    /// </summary>
    public class SiCItemAutoModelToResourceMultiConverterExtension : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// A single shared converter instance is used for every value of this extension.
        /// </summary>
        private SiCItemAutoModelToResourceConverter _itemConverter = new SiCItemAutoModelToResourceConverter();

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCItemAutoModelToResourceMultiConverterExtension"/> class.
        /// </summary>
        public SiCItemAutoModelToResourceMultiConverterExtension()
        {
        }

        /// <summary>
        /// When implemented in a derived class, returns a class that is used to provide the value when inserted in an element tree.
        /// </summary>
        /// <param name="serviceProvider"> A class that can provide additional services.</param>
        /// <returns>
        /// The value to set on the property where the extension provides the value.
        /// </returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// Converts the given values to the specified target value.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Additional parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Specified target value.</returns>
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // With no values, or only null ones, the result stays UnsetValue.
            object returnValue = System.Windows.DependencyProperty.UnsetValue;
            // Values are tried in binding order, and the first one that converts to anything other
            // than UnsetValue wins. Changing the binding order therefore changes which resource is
            // shown.
            foreach (var value in values)
            {
                if (value == null)
                {
                    continue;
                }

                // A null returned by the item converter counts as a result and ends the search.
                returnValue = _itemConverter.Convert(value, targetType, parameter, culture);
                if (returnValue != System.Windows.DependencyProperty.UnsetValue)
                {
                    break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="value">Value to convert back.</param>
        /// <param name="targetTypes">Target type.</param>
        /// <param name="parameter">Additional parameter.</param>
        /// <param name="culture">The culture.</param>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
