/*
 * Turns a selection-list item model into the image or the text for its implant connection type,
 * building resource keys from the enum name of the item's ImplantConnectionType property.
 */
using VelleVan.Consts;
using FenraNo.Manager;
using System;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCImplantConnectionTypeToResourceConverter : SiCTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            SiCSelectionListItemAutoModel autoModel = value as SiCSelectionListItemAutoModel;
            if (autoModel == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // Keys follow the enum name: a connection value named X gives IDI_X80 for brush and
            // image lookups and IDS_X for the translated text.
            EImplantConnection connection = (EImplantConnection)autoModel.GetProperty("ImplantConnectionType");
            if (targetType == typeof(System.Windows.Media.Brush))
            {
                return base.FindImageBrush("IDI_" + connection.ToString() + "80");
            }
            else if (targetType == typeof(System.Windows.Media.ImageSource))
            {
                return base.FindImageSource("IDI_" + connection.ToString() + "80");
            }
            else if (targetType == typeof(string))
            {
                object result = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_" + connection.ToString(), "");
                // When the translation returns null, the enum value itself is returned instead of
                // a string.
                return result != null ? result.ToString() : connection;
            }

            return DependencyProperty.UnsetValue;
        }
    }
}
