/*
 * Resolves the tile image and text for a selection-list item that stands for a TiBase company.
 * Both image target types use the fixed "IDI_TiBaseCompany80" resource. String targets return
 * "TiBaseCompany_ID" plus the item's "UiID" when the parameter is "AutomationID", and the "Name"
 * property otherwise. DependencyProperty.UnsetValue is kept when the input is null or foreign, the
 * target is unsupported, or the name is null.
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
    public class SiCTiBaseCompanyToResourceConverter : SiCTileResourceConverterBase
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
                        retVal = FindImageBrush("IDI_TiBaseCompany80");
                    }

                    if (targetType == typeof(ImageSource))
                    {

                        ImageBrush brush = FindImageBrush("IDI_TiBaseCompany80");
                        if (brush != null)
                        {
                            retVal = brush.ImageSource;
                        }
                        else
                        {
                            retVal = FindImageSource("IDI_TiBaseCompany80");
                        }
                    }
                    else if (targetType == typeof(String))
                    {
                        if (parameter != null && parameter.Equals("AutomationID"))
                        {
                            // The automation ID is keyed on the "UiID" property, not on "ID" as in
                            // the shade converters; a UiID of 3 gives "TiBaseCompany_ID3".
                            retVal = String.Format("TiBaseCompany_ID{0}", item.GetProperty("UiID"));
                        }
                        else
                        {
                            // Any non-null name object is converted with ToString, so non-string
                            // values still display.
                            object nameProp = item.GetProperty("Name");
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
