/*
 * Supplies resources for block color selection list items. The icon is the same for every item:
 * the key IDI_ColorSelection80 serves both the brush and the image source. Only the string results
 * depend on the item. The AutomationID parameter returns its ID property, or an empty string when
 * ID is null. Any other parameter returns the string form of BlockColorID. A null value, an item
 * of another type, a null BlockColorID or any other target type give
 * DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCBlockColorToResourceConverter : SiCTileResourceConverterBase
    {
        #region Methods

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


            if (targetType == typeof (Brush))
            {
                return FindImageBrush("IDI_ColorSelection80");
            }
            if (targetType == typeof (ImageSource))
            {
                // The key is looked up as a brush first, and its ImageSource is reused. A direct
                // image source lookup on the same key is the fallback when no brush is found.
                ImageBrush result = FindImageBrush("IDI_ColorSelection80");
                if (result != null)
                {
                    return result.ImageSource;
                }
                else
                {
                    return FindImageSource("IDI_ColorSelection80");
                }
            }
            if (targetType == typeof (string))
            {
                if (parameter != null && parameter.Equals("AutomationID"))
                {
                    return item.GetProperty("ID") ?? string.Empty;
                }

                object description = item.GetProperty("BlockColorID");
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
