/*
 * Maps a block selection list item to a brush, an image source, an automation ID or a name. A
 * non-empty ImageID is resolved through SetBrushFromGUID. When ImageID is empty or null, the
 * IsRonde flag chooses between the ronde and block icons. Brushes use the keys with the 80 suffix,
 * while image sources use the keys without it. A null value, an item of another type or an
 * unhandled target type give DependencyProperty.UnsetValue.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Media;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converter to create resource(s) for block selection list items.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SiCBlockToResourceConverter : SiCTileResourceConverterBase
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

            string imageID = item.GetProperty("ImageID") as string;
            // This is an unboxing cast, so IsRonde must hold a bool. It is read for every target
            // type, including string targets that never use it.
            bool isRond = (bool) item.GetProperty("IsRonde");
            
            if (targetType == typeof(Brush))
            {
                // If the GUID resolves to null there is no icon fallback. Control drops through
                // the later type checks, none of which match a Brush, and UnsetValue is returned.
                if (!String.IsNullOrEmpty(imageID))
                {
                    var image = SetBrushFromGUID(imageID);
                    if (image != null)
                    {
                        return image;
                    }
                }
                else
                {
                    if (isRond)
                    {
                        return FindImageBrush("IDI_Ronde80");
                    }
                    return FindImageBrush("IDI_Block80");
                }
            }
            if (targetType == typeof(ImageSource))
            {
                if (!String.IsNullOrEmpty(imageID))
                {
                    var image = SetBrushFromGUID(imageID);
                    if (image != null)
                    {
                        return image.ImageSource;
                    }
                }
                else
                {
                    // The keys here are IDI_Ronde and IDI_Block, while the brush branch uses the
                    // same keys with the 80 suffix.
                    if (isRond)
                    {
                        return FindImageSource("IDI_Ronde");
                    }
                    return FindImageSource("IDI_Block");
                }
            }
            if (targetType == typeof(string))
            {
                if (parameter != null && parameter.Equals("AutomationID"))
                {
                    // The ID property object is returned as it is for automation. A null ID
                    // becomes an empty string.
                    return item.GetProperty("ID") ?? string.Empty;
                }
                    
                // Without the AutomationID parameter, the Name property's string form is the
                // label. A null Name falls through to UnsetValue.
                object description = item.GetProperty("Name");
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
