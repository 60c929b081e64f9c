/*
 * Resolves the icon, automation ID or localized text for a selection-list item from its
 * "MillOptions" property. Keys are built from that property's string form: "IDI_<value>80" for
 * images and "IDS_<value>" for text. Every image goes through the base class lookups and their
 * placeholder fallbacks. Input that is null or not a SiCSelectionListItemAutoModel, and any target
 * other than Brush, ImageSource or String, returns DependencyProperty.UnsetValue.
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
    public class SiCMillOptionsToResourceConverter : SiCTileResourceConverterBase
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

            // The string form of this value is the only part of the item used below; the same
            // value feeds the image key, the automation ID and the translation key.
            object millOptions=Item.GetProperty("MillOptions");

            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_" + millOptions.ToString() + "80");

            }
            else if (targetType == typeof(ImageSource))
            {
                ImageBrush brush = FindImageBrush("IDI_" + millOptions.ToString() + "80");
                if (brush != null)
                {
                    return brush.ImageSource;
                }
                else
                {
                    // Runs only if FindImageBrush returned null, which happens when both the named
                    // brush and its placeholder are missing.
                    return FindImageSource("IDI_" + millOptions.ToString() + "80");
                }
            }
            else if (targetType == typeof(String))
            {
                if (parameter != null && parameter.Equals("AutomationID"))
                {
                    return millOptions.ToString() ?? string.Empty;
                }
                else
                {
                    return SiCLanguageManager.TranslateString("IDS_" + millOptions, "");
                }
            }

            return DependencyProperty.UnsetValue;
        }
    }
}
