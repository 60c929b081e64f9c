/*
 * Turns an item's ProcessingMode into an image and a translated label, each keyed by the enum
 * name, so a mode M uses "IDI_" + M + "80" and "IDS_" + M. The AutomationID parameter returns the
 * bare enum name instead of the label.
 */
using VelleVan.Consts;
using FenraNo.Manager;
using System;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCMaterialProcessingToResourceConverter : SiCTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return DependencyProperty.UnsetValue;

            if (!(value is SiCSelectionListItemAutoModel item)) return DependencyProperty.UnsetValue;

            // ProcessingMode is unboxed, so it must hold an EProcessingMode.
            EProcessingMode processingType = (EProcessingMode)item.GetProperty("ProcessingMode");

            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_" + processingType + "80");
            }
            else if (targetType == typeof(ImageSource))
            {
                // The brush resource is tried first and its ImageSource reused; only when that
                // brush is missing is a separate image source looked up.
                ImageBrush imageBrush = FindImageBrush("IDI_" + processingType + "80");
                if (imageBrush != null)
                    return imageBrush.ImageSource;
                return FindImageSource("IDI_" + processingType + "80");
            }
            else if (targetType == typeof(string))
            {
                if (parameter != null)
                {
                    if (parameter.Equals("AutomationID"))
                    {
                        return processingType.ToString() ?? string.Empty;
                    }
                }

                return SiCLanguageManager.TranslateString("IDS_" + processingType, string.Empty);
            }

            return DependencyProperty.UnsetValue;
        }
    }
}
