/*
 * Supplies the tile image, automation ID or translated caption for a selection-list item based on
 * its "StackExport" property. Brush targets get the brush for "IDI_" + value + "80", and
 * ImageSource targets take that brush's image. String targets get either the raw value or the text
 * for "IDS_" + value. All other inputs and targets give DependencyProperty.UnsetValue, so the
 * binding uses its fallback.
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
    public class SiCMillStackExportToResourceConverter : SiCTileResourceConverterBase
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

            object stackExport = Item.GetProperty("StackExport");

            // Target types are compared exactly, so a binding whose target is a Brush subtype such
            // as ImageBrush falls through to UnsetValue.
            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_" + stackExport.ToString() + "80");

            }
            else if (targetType == typeof(ImageSource))
            {
                ImageBrush brush = FindImageBrush("IDI_" + stackExport.ToString() + "80");
                if (brush != null)
                {
                    return brush.ImageSource;
                }
                else
                {
                    return FindImageSource("IDI_" + stackExport.ToString() + "80");
                }
            }
            else if (targetType == typeof(String))
            {
                if (parameter != null && parameter.Equals("AutomationID"))
                {
                    // With the parameter "AutomationID" the untranslated value text is returned,
                    // so UI automation sees a name that does not depend on the language.
                    return stackExport.ToString() ?? string.Empty;
                }
                else
                {
                    return SiCLanguageManager.TranslateString("IDS_" + stackExport, "");
                }
            }

            return DependencyProperty.UnsetValue;
        }
    }
}
