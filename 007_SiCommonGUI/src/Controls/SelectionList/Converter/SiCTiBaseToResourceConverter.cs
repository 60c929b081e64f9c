/*
 * Produces the TiBase tile's image and text from a selection-list item, and handles only
 * ImageSource and String targets. The parameter "Small" picks the 45 image over the 80 image.
 * "AutomationID" yields "TiBase_ID" plus the item's "TiBaseID", and any other parameter yields the
 * "TiBaseName" text. A Brush target returns DependencyProperty.UnsetValue, as do other unhandled
 * targets, null or foreign input, and a null name.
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
    public class SiCTiBaseToResourceConverter : SiCTileResourceConverterBase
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
                    if (targetType == typeof(ImageSource))
                    {

                        // The parameter's meaning depends on the target type: "Small" is checked
                        // only for images and "AutomationID" only for text.
                        if (parameter != null && parameter.Equals("Small"))
                        {
                            // If the 45 brush is missing, FindImageBrush hands back its
                            // placeholder, so the ImageSource comes from that placeholder rather
                            // than from FindImageSource.
                            ImageBrush brush = FindImageBrush("IDI_TiBase45");
                            if (brush != null)
                            {
                                retVal = brush.ImageSource;
                            }
                            else
                            {
                                retVal = FindImageSource("IDI_TiBase45");
                            }
                        }
                        else
                        {
                            ImageBrush brush = FindImageBrush("IDI_TiBase80");
                            if (brush != null)
                            {
                                retVal = brush.ImageSource;
                            }
                            else
                            {
                                retVal = FindImageSource("IDI_TiBase80");
                            }
                        }
                    }
                    else if (targetType == typeof(String))
                    {
                        if (parameter != null && parameter.Equals("AutomationID"))
                        {
                            // A TiBaseID of 5 gives "TiBase_ID5".
                            retVal = String.Format("TiBase_ID{0}", item.GetProperty("TiBaseID"));
                        }
                        else
                        {
                            // The display name is read only here, when the parameter is absent or
                            // anything other than "AutomationID".
                            object nameProp = item.GetProperty("TiBaseName");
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
