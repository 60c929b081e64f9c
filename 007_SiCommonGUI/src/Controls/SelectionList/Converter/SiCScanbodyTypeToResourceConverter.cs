/*
 * Converts a selection-list item into the image or text for its scan body type. The "ScanbodyType"
 * property is turned into its string form and parsed as EScanbodyType, and the parsed member name
 * forms the keys "IDI_<name>80" and "IDS_<name>". If the property is null or does not parse, every
 * target type gets DependencyProperty.UnsetValue. Null or foreign values and unhandled targets get
 * the same result.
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
    public class SiCScanbodyTypeToResourceConverter : SiCTileResourceConverterBase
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

            object typeProp = Item.GetProperty("ScanbodyType");
            EScanbodyType scanbodyType;

            // Parsing the string form accepts a stored enum value or a string holding a member
            // name; a numeric string also parses, even for a number no member defines.
            if (typeProp != null && Enum.TryParse(typeProp.ToString(), out scanbodyType))
            {
                if (targetType == typeof(Brush))
                {
                    // Example: a property whose string form is Abc and parses gives the keys
                    // IDI_Abc80 and IDS_Abc, and the automation ID Abc.
                    return FindImageBrush("IDI_" + scanbodyType.ToString() + "80");
                }
                else if (targetType == typeof(ImageSource))
                {
                    ImageBrush brush = FindImageBrush("IDI_" + scanbodyType.ToString() + "80");
                    if (brush != null)
                    {
                        return brush.ImageSource;
                    }
                    else
                    {
                        return FindImageSource("IDI_" + scanbodyType.ToString() + "80");
                    }
                }
                else if (targetType == typeof(String))
                {
                    // For String targets the automation ID is the name of the enum value.
                    if (parameter != null && parameter.Equals("AutomationID"))
                    {
                        return scanbodyType.ToString();
                    }
                    else
                    {
                        // The translation is returned as text when present; a null translation
                        // returns the parsed enum value instead of a string.
                        object retVal = SiCLanguageManager.TranslateString("IDS_" + scanbodyType, "");
                        if (retVal != null)
                        {
                            return retVal.ToString();
                        }
                        else
                        {
                            return scanbodyType;
                        }
                    }
                }
            }

            return DependencyProperty.UnsetValue;
        }
    }
}
