/*
 * Supplies the fixed adhesive-cap icon or the cap's name for a selection-list tile. The result
 * starts as DependencyProperty.UnsetValue, and each branch overwrites it only when it finds
 * something. A null or foreign value, an unknown target type or a null name therefore all end as
 * UnsetValue. Brush targets always use the 80 icon. ImageSource targets pick the 45 icon when the
 * parameter is "Small" and the 80 icon otherwise.
 */
using VelleVan.Data;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCAdhesiveCapInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        #region IValueConverter

        public override object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // return if value is null
            object returnValue = DependencyProperty.UnsetValue;

            if (value == null)
            {
                return returnValue;
            }

            //Get ViewModel for converter
            SiCAdhesiveCapInfoViewModel item = value as SiCAdhesiveCapInfoViewModel;
            if (item == null)
            {
                return returnValue;
            }

            // Brush
            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_AdhesiveCap80");
            }
            // ImageSource
            else if (targetType == typeof(ImageSource))
            {
                // For either size, the image is first taken from the brush resource, and
                // FindImageSource is consulted only when that brush is null.
                if (parameter != null && parameter.Equals("Small"))
                {
                    ImageBrush imageBrushBorder = FindImageBrush("IDI_AdhesiveCap45");
                    if (imageBrushBorder != null)
                    {
                        returnValue = imageBrushBorder.ImageSource;
                    }
                    else
                    {
                        returnValue = FindImageSource("IDI_AdhesiveCap45");
                    }
                }
                else
                {
                    ImageBrush imageBrushBorder = FindImageBrush("IDI_AdhesiveCap80");
                    if (imageBrushBorder != null)
                    {
                        returnValue = imageBrushBorder.ImageSource;
                    }
                    else
                    {
                        returnValue = FindImageSource("IDI_AdhesiveCap80");
                    }
                }
            }
            // string
            else if (targetType == typeof(string))
            {
                if (parameter != null && parameter.Equals("AutomationID"))
                {
                    // The ID is formatted into the text, so an AdhesiveCapID of 7 gives
                    // "AdhesiveCap_ID7".
                    returnValue = string.Format("AdhesiveCap_ID{0}", item.AdhesiveCapID);
                }
                else
                {
                    // A null name leaves the result at UnsetValue rather than producing an empty
                    // string.
                    if (item.AdhesiveCapName != null)
                    {
                        returnValue = item.AdhesiveCapName;
                    }
                }
            }
            return returnValue;
        }

        #endregion
    }
}
