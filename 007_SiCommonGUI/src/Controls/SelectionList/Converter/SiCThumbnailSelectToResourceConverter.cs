/*
 * Converts an item's ThumbnailSelect value into an image and a translated label, both keyed by its
 * text: value V uses "IDI_" + V + "80" and "IDS_" + V. For ImageSource the brush resource is tried
 * first and its ImageSource reused, with a direct image-source lookup as fallback.
 */
using FenraNo.Manager;
using System;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCThumbnailSelectToResourceConverter : SiCTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return DependencyProperty.UnsetValue;

            if (!(value is SiCSelectionListItemAutoModel item)) return DependencyProperty.UnsetValue;

            // Kept as object and only concatenated, so any type works; a null value builds
            // "IDI_80" for images, while the string target returns UnsetValue.
            object type = item.GetProperty("ThumbnailSelect");

            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_" + type + "80");
            }
            else if (targetType == typeof(ImageSource))
            {
                ImageBrush imageBrush = FindImageBrush("IDI_" + type + "80");
                if (imageBrush != null)
                    return imageBrush.ImageSource;
                return FindImageSource("IDI_" + type + "80");
            }
            else if (targetType == typeof(string))
            {
                if (type != null)
                {
                    return SiCLanguageManager.TranslateString("IDS_" + type, string.Empty);
                }
            }

            return DependencyProperty.UnsetValue;
        }
    }
}
