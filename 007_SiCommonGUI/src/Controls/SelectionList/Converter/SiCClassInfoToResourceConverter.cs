/*
 * Supplies resources for material class selection list items. Every item uses the same icon,
 * IDI_MaterialClass80, for both the brush and the image source targets. String targets return the
 * ID property when the parameter is AutomationID, or an empty string when ID is null. Any other
 * parameter returns the string form of MaterialName. A null value, an item of another type, a null
 * MaterialName or any other target type give DependencyProperty.UnsetValue.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converter to create resource(s) for material class selection list items.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SiCClassInfoToResourceConverter : SiCTileResourceConverterBase
    {
        #region Methods

        /// <inheritdoc/>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            SiCSelectionListItemAutoModel item = value as SiCSelectionListItemAutoModel;
            if (item == null)
            {
                return DependencyProperty.UnsetValue;
            }
            
            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_MaterialClass80");
            }
            if (targetType == typeof(ImageSource))
            {
                // The key is tried as a brush first, and that brush's ImageSource is reused. Only
                // a null brush leads to a direct image source lookup.
                ImageBrush result = FindImageBrush("IDI_MaterialClass80");
                if (result != null)
                {
                    return result.ImageSource;
                }
                else
                {
                    return FindImageSource("IDI_MaterialClass80");
                }
            }
            if (targetType == typeof(string))
            {
                if (parameter != null && parameter.Equals("AutomationID"))
                {
                    return item.GetProperty("ID") ?? string.Empty;
                }

                object description = item.GetProperty("MaterialName");
                if (description != null)
                {
                    return description.ToString();
                }
            }
            return DependencyProperty.UnsetValue;
        }
        #endregion
    }
}
