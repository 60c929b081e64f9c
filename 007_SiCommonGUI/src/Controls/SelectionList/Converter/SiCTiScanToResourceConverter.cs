/*
 * Gives the TiScan tile its image and text from a selection-list item. Brush targets get the
 * "IDI_Scanbody80" brush. ImageSource targets get the 45 or the 80 scan body image, depending on
 * whether the parameter is "Small". String targets get "TiScan_ID" plus the item's "TiScanID" as
 * automation ID, or the "TiScanName" text. The result remains DependencyProperty.UnsetValue when
 * no branch assigns it.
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
    public class SiCTiScanToResourceConverter : SiCTileResourceConverterBase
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
                    // Brush bindings always get the large image; only ImageSource bindings honour
                    // "Small".
                    if (targetType == typeof(Brush))
                    {
                        retVal = FindImageBrush("IDI_Scanbody80");
                    }

                    if (targetType == typeof(ImageSource))
                    {

                        // Each size tries its own brush first and then the image source with the
                        // same key, so the 45 and 80 resources are looked up independently.
                        if (parameter != null && parameter.Equals("Small"))
                        {
                            ImageBrush brush = FindImageBrush("IDI_Scanbody45");
                            if (brush != null)
                            {
                                retVal = brush.ImageSource;
                            }
                            else
                            {
                                retVal = FindImageSource("IDI_Scanbody45");
                            }
                        }
                        else
                        {
                            ImageBrush brush = FindImageBrush("IDI_Scanbody80");
                            if (brush != null)
                            {
                                retVal = brush.ImageSource;
                            }
                            else
                            {
                                retVal = FindImageSource("IDI_Scanbody80");
                            }
                        }
                    }
                    else if (targetType == typeof(String))
                    {
                        if (parameter != null && parameter.Equals("AutomationID"))
                        {
                            // A TiScanID of 21 gives "TiScan_ID21"; a null ID gives "TiScan_ID".
                            retVal = String.Format("TiScan_ID{0}", item.GetProperty("TiScanID"));
                        }
                        else
                        {
                            // A null TiScanName leaves the result at UnsetValue.
                            object nameProp = item.GetProperty("TiScanName");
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
