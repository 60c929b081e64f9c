/*
 * Maps a bagel item selection list item to a brush, an image source, a string or the raw value.
 * The choice depends on the target type. Everything is driven by the item's BagelItemType
 * property. Image keys are IDI_ + type + 80, so a type whose string form is X looks up IDI_X80. A
 * null value, an item of another type, a null BagelItemType or an unlisted target type give
 * DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converter to create resource(s) for bagel item selection list items.
    /// </summary>
    public class SiCBagelItemToResourceConverter : SiCTileResourceConverterBase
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

            object bagelItemType = item.GetProperty("BagelItemType");
            
            if (bagelItemType != null)
            {
                if (targetType == typeof(Brush))
                {
                    return FindImageBrush("IDI_" + bagelItemType + "80");
                }
                if (targetType == typeof(ImageSource))
                {
                    return FindImageSource("IDI_" + bagelItemType + "80");
                }
                if (targetType == typeof(string))
                {
                    if (parameter != null && parameter.Equals("AutomationID"))
                    {
                        // For the AutomationID parameter the property object itself is returned,
                        // not its ToString form. Any other parameter, including null, takes the
                        // ToString path below.
                        return item.GetProperty("BagelItemType") ?? string.Empty;
                    }

                    return bagelItemType.ToString();
                }
                // The Enum branch hands back the property value unchanged, so a binding can use
                // the typed value rather than its text.
                if (targetType == typeof(Enum))
                {
                    return bagelItemType;
                }
            }

            return DependencyProperty.UnsetValue;
        }
        #endregion
    }
}
