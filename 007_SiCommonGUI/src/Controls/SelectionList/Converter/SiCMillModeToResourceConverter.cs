/*
 * Maps a selection-list item to the icon, automation ID or translated label for its "MillMode"
 * property, for use in WPF bindings. The property's string form builds every key: "IDI_" plus it
 * plus "80" names the image, and "IDS_" plus it names the text. A null value, a value of another
 * type, or an unhandled target type yields DependencyProperty.UnsetValue.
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
    public class SiCMillModeToResourceConverter : SiCTileResourceConverterBase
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

            // A value whose string form is Abc gives the image key IDI_Abc80 and the text key
            // IDS_Abc.
            object millMode = Item.GetProperty("MillMode");

            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_" + millMode.ToString() + "80");
                
            }
            else if (targetType == typeof(ImageSource))
            {
                // FindImageBrush already substitutes a placeholder brush, so the FindImageSource
                // call below is reached only when the placeholder is missing as well.
                ImageBrush brush = FindImageBrush("IDI_" + millMode.ToString() + "80");
                if (brush != null)
                {
                    return brush.ImageSource;
                }
                else
                {
                    return FindImageSource("IDI_" + millMode.ToString() + "80");
                }
            }
            else if (targetType == typeof(String))
            {
                // Only the exact parameter "AutomationID" returns the raw value; any other
                // parameter, or none, returns the translated label.
                if (parameter != null && parameter.Equals("AutomationID"))
                {
                    return millMode.ToString() ?? string.Empty;
                }
                else
                {
                    return SiCLanguageManager.TranslateString("IDS_" + millMode, "");
                }
            }

            return DependencyProperty.UnsetValue;
        }
    }
}
