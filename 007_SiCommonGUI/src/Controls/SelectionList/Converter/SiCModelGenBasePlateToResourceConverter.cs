/*
 * Converts a selection-list item into the icon, automation ID or translated label for its base
 * plate type, read from the "PlateType" property as an SiEInterfaceModelGenBaseplate. The enum's
 * name forms the keys: "IDI_" + name + "80" for images and "IDS_" + name for text. A null or
 * foreign value and any unhandled target type return DependencyProperty.UnsetValue.
 */
using System;
using FenraNo.Manager;
using PInvoke;
using SiCommonGUI.Helpers;
using FenraNo.Controls;
using System.Windows.Media;
using VelleVan.Consts;
using Si.GUI.Types;
using VelleVan;
using System.Drawing.Imaging;
using System.Windows;
using si.GuiModel.Types;
using FenraNo.Controls.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCModelGenBasePlateToResourceConverter: SiCTileResourceConverterBase
    {
        public override object Convert(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            SiCSelectionListItemAutoModel Item = value as SiCSelectionListItemAutoModel;
            if (Item == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // The unboxing cast requires the property to hold this exact enum type; a null
            // property value or a value of another type throws rather than returning UnsetValue.
            SiEInterfaceModelGenBaseplate basePlate = (SiEInterfaceModelGenBaseplate)Item.GetProperty("PlateType");

            if (targetType == typeof(Brush))
            {
                // Concatenating the enum uses its member name, so a member named Abc gives
                // IDI_Abc80; a numeric value with no member appears as its number.
                return FindImageBrush("IDI_" + basePlate + "80");
                
            }
            else if (targetType == typeof(ImageSource))
            {
                ImageBrush brush = FindImageBrush("IDI_" + basePlate + "80");
                if (brush != null)
                {
                    return brush.ImageSource;
                }
                else
                {
                    return FindImageSource("IDI_" + basePlate + "80");
                }
            }
            else if (targetType == typeof(String))
            {
                if (parameter != null && parameter.Equals("AutomationID"))
                {
                    return basePlate.ToString() ?? string.Empty;
                }
                else
                {
                    return SiCLanguageManager.TranslateString("IDS_" + basePlate, "");
                }
            }

            return DependencyProperty.UnsetValue;
        }
    }
}
