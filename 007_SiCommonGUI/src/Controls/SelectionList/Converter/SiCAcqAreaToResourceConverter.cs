/*
 * Maps an acquisition area selection list item to a brush, an image source, an automation ID or a
 * translated label. The choice depends on the target type and on the converter parameter. Every
 * result comes from the item's AreaType property. Unlike the additional area converter, the image
 * keys here carry no 80 suffix: the key is IDI_ + area type. A null value, an item of another
 * type, a null AreaType or an unlisted target type all give DependencyProperty.UnsetValue.
 */
using VelleVan.Consts;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Media;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converter to create resource(s) for area selection list items.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SiCAcqAreaToResourceConverter : SiCTileResourceConverterBase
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

            object areaType = item.GetProperty("AreaType");
            // A null AreaType skips every branch, so the image lookups only ever receive a key
            // built from a real value.
            if (areaType != null)
            {
                if (targetType == typeof(Brush))
                {
                    return FindImageBrush("IDI_" + areaType);
                }
                if (targetType == typeof(ImageSource))
                {
                    return FindImageSource("IDI_" + areaType);
                }
                if (targetType == typeof(string))
                {
                    // With the AutomationID parameter the raw area type name is returned
                    // untranslated. This gives a stable identifier that does not depend on the
                    // current language.
                    if (parameter != null && parameter.Equals("AutomationID"))
                    {
                        return areaType.ToString();
                    }
                    string translation = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_" + areaType, "");
                    // A missing translation yields an empty string rather than null, so a string
                    // target never receives null from this branch.
                    return translation ?? string.Empty;
                }
            }

            return DependencyProperty.UnsetValue;
        }
        #endregion
    }
}
