/*
 * Converts a configuration-entry selection-list item into its tile image, its automation
 * identifier or its translated caption. All three are keyed on the name of the item's SiEConfig
 * value: images use IDI_<name>80 and text uses IDS_<name>. Non-item values and unmatched targets
 * stay unset.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCConfigToResourceConverter : SiCTileResourceConverterBase
    {
        #region IValueConverter Members
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }
            SiCSelectionListItemAutoModel selectionItem = value as SiCSelectionListItemAutoModel;
            if (selectionItem == null)
            {
                return DependencyProperty.UnsetValue;
            }
            // The cast assumes the Config property holds an SiEConfig value. It is read before the
            // target type is checked, so every binding needs it.
            VelleVan.Consts.SiEConfig config = (VelleVan.Consts.SiEConfig)selectionItem.GetProperty("Config");
            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_" + config + "80");
            }
            if (targetType == typeof(ImageSource))
            {
                ImageBrush imageBrush = FindImageBrush("IDI_" + config + "80");
                if (imageBrush != null)
                {
                    return imageBrush.ImageSource;
                }
                return FindImageSource("IDI_" + config + "80");
            }
            if (targetType == typeof(string))
            {
                // With the AutomationID parameter, the raw enum name is returned untranslated,
                // which keeps the identifier independent of the display language.
                if ((parameter != null) && (parameter.Equals("AutomationID")))
                {
                    return (config.ToString() == null ? String.Empty : config.ToString());
                }
                // Any other parameter, including null, gives the translated caption under
                // IDS_<name>.
                return FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_" + config, "");
            }
            return DependencyProperty.UnsetValue;
        }
        #endregion

    }
     
}
