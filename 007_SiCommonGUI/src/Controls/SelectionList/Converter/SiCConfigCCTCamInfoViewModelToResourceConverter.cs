/*
 * Supplies the same picture for every SiCConfigCCTCamInfoViewModel, using the key "IDI_CCTCam420".
 * Brush targets get the brush resource directly. ImageSource targets take that brush's image and
 * use FindImageSource only when the brush is missing. Null, non-matching values and all other
 * target types, string included, return UnsetValue, so this converter provides no tile text.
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
    public class SiCConfigCCTCamInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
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

            SiCConfigCCTCamInfoViewModel item = value as SiCConfigCCTCamInfoViewModel;

            if (item == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // Brush
            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_CCTCam420");
            }
            else if (targetType == typeof(ImageSource))
            {
                // The brush is looked up first so that its ImageSource can be reused before a
                // separate image lookup is tried.
                ImageBrush imageBrushBorder = FindImageBrush("IDI_CCTCam420");

                if (imageBrushBorder != null)
                {
                    return imageBrushBorder.ImageSource;
                }
                else
                {
                    return FindImageSource("IDI_CCTCam420");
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
