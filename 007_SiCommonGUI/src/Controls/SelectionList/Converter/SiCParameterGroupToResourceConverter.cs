/*
 * Returns the image or text for a selection-list item that stands for a parameter group, using the
 * SiEParameterGroup stored in its "ParameterGroupType" property. That enum's name is turned into
 * the keys "IDI_<name>80" and "IDS_<name>". Image lookups rely on the base class for placeholder
 * fallbacks. Invalid input and unsupported target types give DependencyProperty.UnsetValue.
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
    public class SiCParameterGroupToResourceConverter : SiCTileResourceConverterBase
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

            // Unboxing to SiEParameterGroup throws when the property is null or of another type,
            // so the item must carry this enum.
            var paramGroup = (SiEParameterGroup)Item.GetProperty("ParameterGroupType");

            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_" + paramGroup + "80");
                
            }
            else if (targetType == typeof(ImageSource))
            {
                ImageBrush brush = FindImageBrush("IDI_" + paramGroup + "80");
                if (brush != null)
                {
                    return brush.ImageSource;
                }
                else
                {
                    return FindImageSource("IDI_" + paramGroup + "80");
                }
            }
            else if (targetType == typeof(String))
            {
                if (parameter != null && parameter.Equals("AutomationID"))
                {
                    // The automation ID is the untranslated enum member name, while any other
                    // parameter gets the localized text for IDS_ plus that name.
                    return paramGroup.ToString() ?? string.Empty;
                }
                else
                {
                    return SiCLanguageManager.TranslateString("IDS_" + paramGroup, "");
                }
            }

            return DependencyProperty.UnsetValue;
        }
    }
}
