/*
 * Gives the one-piece scan body tile its image and name from a selection-list item. Brush targets
 * always use the 80 image. ImageSource targets use the 45 image when the parameter is "Small" and
 * the 80 image otherwise. String targets show the item's "ScanBodyName". Unlike most converters
 * here, it returns null rather than DependencyProperty.UnsetValue for null or foreign input and
 * for unhandled targets.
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
    class SiCScanBodyOnePieceToResourceConverter:SiCTileResourceConverterBase
    {
        public override object Convert(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                // A null result, unlike UnsetValue, sets the target to null instead of letting the
                // binding apply its FallbackValue.
                return null;
            }

            SiCSelectionListItemAutoModel Item = value as SiCSelectionListItemAutoModel;
            if (Item == null)
            {
                return null;
            }

            if (targetType == typeof(Brush))
            {
                // The Brush target ignores the parameter, so "Small" only changes ImageSource
                // bindings.
                return FindImageBrush("IDI_OnePieceScanbody80");
            }
            else if (targetType == typeof(ImageSource))
            {
                if (parameter != null && parameter.Equals("Small"))
                {
                    ImageBrush brush = FindImageBrush("IDI_OnePieceScanbody45");
                    if (brush != null)
                    {
                        return brush.ImageSource;
                    }
                    else
                    {
                        return FindImageSource("IDI_OnePieceScanbody45");
                    }
                }
                else
                {
                    ImageBrush brush = FindImageBrush("IDI_OnePieceScanbody80");
                    if (brush != null)
                    {
                        return brush.ImageSource;
                    }
                    else
                    {
                        return FindImageSource("IDI_OnePieceScanbody80");
                    }
                }
            }
            else if (targetType == typeof(String))
            {
                // A missing name returns null; any other object is shown through its ToString.
                object scanBodyNameProp = Item.GetProperty("ScanBodyName");
                if (scanBodyNameProp != null)
                {
                    return scanBodyNameProp.ToString();
                }
            }
            return null;
        }
    }
}
