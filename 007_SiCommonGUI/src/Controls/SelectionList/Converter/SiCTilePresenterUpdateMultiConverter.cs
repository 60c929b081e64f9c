using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using SiCommonGUI.Controls.SelectionList.Converter;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Resolves a tile resource through a converter chosen by the factory for the item model.
    /// values[0] only acts as a gate.
    /// </summary>
    public class SiCTilePresenterUpdateMultiConverter : MarkupExtension, IMultiValueConverter
    {
        #region IMultiValueConverter Members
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

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // At least two values are required; extra values are ignored.
            if (values == null || values.Length < 2)
            {
                return DependencyProperty.UnsetValue;
            }

            // get the tile image provider name
            string imageProvider = values[0] as string;
            // A missing image provider name collapses the tile, whatever the target type.
            if (imageProvider == null)
            {
                return Visibility.Collapsed;
            }

            SiCSelectionListItemAutoModel itemModel = values[1] as SiCSelectionListItemAutoModel;
            if (itemModel != null)
            {
                // The converter is chosen per model type. If the factory returns null, the result
                // is UnsetValue.
                SiIItemAutoModelToResourceConverter converter = SiCItemAutoModelToResourceConverterFactory.CreateConverter(itemModel);
                if (converter == null)
                {
                    return DependencyProperty.UnsetValue;
                }

                return converter.Convert(values[1], targetType, parameter, culture);
            }

            return DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
