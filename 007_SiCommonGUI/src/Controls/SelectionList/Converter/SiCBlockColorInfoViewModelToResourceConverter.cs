/*
 * Supplies the tile resources for a block-color view model. Every item gets the same
 * color-selection icon, so only the text differs between tiles. A string target returns
 * BlockColorID as text whether or not the parameter is "AutomationID". Null or foreign values and
 * other target types yield UnsetValue.
 */
using VelleVan.Data;
using SiCommonGUI.ViewModel.Data;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCBlockColorInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        #region IValueConverter

        public override object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }
            //Get ViewModel for converter
            SiCBlockColorInfoViewModel item = value as SiCBlockColorInfoViewModel;
            if (item == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // Brush
            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_ColorSelection80");
            }
            else if (targetType == typeof(ImageSource))
            {
                // The brush's own image is preferred, with FindImageSource as the fallback when no
                // brush is found.
                ImageBrush imageBrushBorder = FindImageBrush("IDI_ColorSelection80");

                if (imageBrushBorder != null)
                {
                    return imageBrushBorder.ImageSource;
                }
                else
                {
                    return FindImageSource("IDI_ColorSelection80");
                }
            }
            // string
            else if (targetType == typeof(string))
            {
                if (parameter != null && parameter.Equals("AutomationID"))
                {
                    // The ID's ToString result serves as both the automation ID and the visible
                    // text, so a tile's caption is always its ID.
                    return item.BlockColorID.ToString();
                }
                else
                {
                    return item.BlockColorID.ToString();
                }
            }
            else
            {
                return DependencyProperty.UnsetValue;
            }
        }

    

        #endregion
    }
}
