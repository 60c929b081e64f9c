/*
 * Supplies one picture, keyed "IDI_QCCCam420", for each SiCConfigQCCCamInfoViewModel regardless of
 * its contents. A Brush target receives the brush resource as is. An ImageSource target receives
 * that brush's image, falling back to FindImageSource for the same key when the brush is null.
 * Null input, other value types and any other target type, including string, give UnsetValue.
 */
using VelleVan.Consts;
using VelleVan.Data;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCConfigQCCCamInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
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

            SiCConfigQCCCamInfoViewModel item = value as SiCConfigQCCCamInfoViewModel;

            if (item == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // Brush
            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_QCCCam420");
            }
            else if (targetType == typeof(ImageSource))
            {
                // The brush's ImageSource is reused when available, so FindImageSource runs only
                // when no brush is found.
                ImageBrush imageBrushBorder = FindImageBrush("IDI_QCCCam420");

                if (imageBrushBorder != null)
                {
                    return imageBrushBorder.ImageSource;
                }
                else
                {
                    return FindImageSource("IDI_QCCCam420");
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
