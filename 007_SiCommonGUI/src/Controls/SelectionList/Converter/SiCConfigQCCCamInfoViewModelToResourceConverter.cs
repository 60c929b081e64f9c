/*
 * Supplies the single fixed camera image "IDI_QCCCam420" for any SiCConfigQCCCamInfoViewModel,
 * whatever that view model contains. Other values, and any target type other than Brush or
 * ImageSource, get DependencyProperty.UnsetValue.
 */
using VelleVan.Consts;
using FenraNo.Configurations;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Konvertiert ein Kamera-ViewModel in die entsprechende Grafik-Ressource
    /// </summary>
    public class SiCConfigQCCCamInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // The as-cast yields null for any other type, so foreign values are rejected here.
            var machineViewModel = value as SiCommonGUI.ViewModel.Data.SiCConfigQCCCamInfoViewModel;
            if (machineViewModel == null)
            {
                return DependencyProperty.UnsetValue;
            }

            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_QCCCam420");
            }
            else if (targetType == typeof(System.Windows.Media.ImageSource))
            {
                // For an ImageSource it first takes the image inside the brush resource, and looks
                // up a separate image source only when no brush is found.
                var brush = FindImageBrush("IDI_QCCCam420");
                if (brush != null)
                {
                    return brush.ImageSource;
                }
                else
                {
                    return FindImageSource("IDI_QCCCam420");
                }
            }

            // Text is not supported, so string targets end up here.
            return DependencyProperty.UnsetValue;
        }
    }
}
