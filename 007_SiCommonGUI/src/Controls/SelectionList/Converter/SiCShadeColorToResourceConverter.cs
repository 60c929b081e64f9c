/*
 * Provides the shade color tile's image and text for a selection-list item. Image targets use the
 * fixed "IDI_ShadeColor80" resource. String targets give an automation ID built from the item's
 * "ID" property, or the "ShadeColorName" text. The result starts as DependencyProperty.UnsetValue
 * and stays so whenever no branch assigns it, such as for null or foreign input, other target
 * types or a missing name.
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
    public class SiCShadeColorToResourceConverter : SiCTileResourceConverterBase
    {
        public override object Convert(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            object retVal = DependencyProperty.UnsetValue;

            if (value != null)
            {
                SiCSelectionListItemAutoModel item = value as SiCSelectionListItemAutoModel;
                // The name is read up front, before the target type is known, and is used only by
                // the display-text branch.
                object nameProp = item != null ? item.GetProperty("ShadeColorName") : null;
                if (item != null)
                {
                    if (targetType == typeof(Brush))
                    {
                        retVal = FindImageBrush("IDI_ShadeColor80");
                    }

                    if (targetType == typeof(ImageSource))
                    {

                        ImageBrush brush = FindImageBrush("IDI_ShadeColor80");
                        if (brush != null)
                        {
                            retVal = brush.ImageSource;
                        }
                        else
                        {
                            retVal = FindImageSource("IDI_ShadeColor80");
                        }
                    }
                    else if (targetType == typeof(String))
                    {
                        if (parameter != null && parameter.Equals("AutomationID"))
                        {
                            // An ID of 7 gives "ShadeColor_ID7"; a null ID formats as an empty
                            // string, giving "ShadeColor_ID".
                            retVal = String.Format("ShadeColor_ID{0}", item.GetProperty("ID"));
                        }
                        else if (nameProp != null)
                        {
                            retVal = nameProp.ToString();
                        }
                    }
                }
            }

            return retVal;
        }
    }
}
