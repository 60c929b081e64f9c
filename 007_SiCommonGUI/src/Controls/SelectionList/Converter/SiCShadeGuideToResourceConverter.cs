/*
 * Maps a selection-list item for a shade guide to its tile resources. Brush and ImageSource
 * targets get the fixed "IDI_ShadeGuide80" image. String targets get either "ShadeGuide_ID" plus
 * the item's "ID" as automation ID, or the "ShadeGuideName" text. Every path writes into retVal,
 * which keeps DependencyProperty.UnsetValue for null or foreign input, other targets and a missing
 * name.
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
    public class SiCShadeGuideToResourceConverter : SiCTileResourceConverterBase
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
                if (item != null)
                {
                    if (targetType == typeof(Brush))
                    {
                        retVal = FindImageBrush("IDI_ShadeGuide80");
                    }

                    if (targetType == typeof(ImageSource))
                    {

                        // FindImageBrush returns a placeholder when the shade guide brush is
                        // missing, so the image shown can be the dummy icon's; FindImageSource is
                        // the last resort.
                        ImageBrush brush = FindImageBrush("IDI_ShadeGuide80");
                        if (brush != null)
                        {
                            retVal = brush.ImageSource;
                        }
                        else
                        {
                            retVal = FindImageSource("IDI_ShadeGuide80");
                        }
                    }
                    else if (targetType == typeof(String))
                    {
                        if (parameter != null && parameter.Equals("AutomationID"))
                        {
                            // For example, an item with ID 12 gets the automation ID
                            // "ShadeGuide_ID12".
                            retVal = String.Format("ShadeGuide_ID{0}", item.GetProperty("ID"));
                        }
                        else
                        {
                            object nameProp = item.GetProperty("ShadeGuideName");
                            if (nameProp != null)
                            {
                                retVal = nameProp.ToString();
                            }
                        }
                    }
                }
            }
            return retVal;
        }
    }
}
