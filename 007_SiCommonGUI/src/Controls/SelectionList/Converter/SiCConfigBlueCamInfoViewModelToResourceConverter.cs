/*
 * Supplies one fixed picture for every SiCConfigBlueCamInfoViewModel, whatever the item's data. A
 * Brush target gets the resource keyed "IDI_BlueCam420". An ImageSource target gets that brush's
 * image, or, when no brush is found, the result of FindImageSource for the same key. A null or
 * foreign value, or any other target type including string, yields UnsetValue.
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
    public class SiCConfigBlueCamInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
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

            SiCConfigBlueCamInfoViewModel item = value as SiCConfigBlueCamInfoViewModel;

            if (item == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // Brush
            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_BlueCam420");
            }
            else if (targetType == typeof(ImageSource))
            {
                // Going through the brush first lets a single brush resource serve both target
                // types.
                ImageBrush imageBrushBorder = FindImageBrush("IDI_BlueCam420");

                if (imageBrushBorder != null)
                {
                    return imageBrushBorder.ImageSource;
                }
                else
                {
                    return FindImageSource("IDI_BlueCam420");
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
