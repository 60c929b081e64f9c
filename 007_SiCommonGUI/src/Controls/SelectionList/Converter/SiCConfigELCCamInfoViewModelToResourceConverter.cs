/*
 * Picks the image for a camera configuration tile in a WPF binding. Any non-null value of the
 * config view model type maps to one fixed resource key, returned as a brush or as an image source
 * depending on the binding's target type. Every other input yields DependencyProperty.UnsetValue,
 * so the binding falls back to its own fallback value.
 */
using System;
using System.Globalization;
using System.Windows;
using SiCommonGUI.ViewModel.Data;
using System.Windows.Media;
using VelleVan.Consts;
using System.Windows.Baml2006;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converts between the <see cref="SiCConfigELCCamInfoViewModel"/> and 
    /// a resource, to visualize the data.
    /// </summary>
    public class SiCConfigELCCamInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        public override object Convert( object value, Type targetType, object parameter, CultureInfo culture ) 
        {
            if( value == null )
                return DependencyProperty.UnsetValue;

            var configurationInfo = value as SiCConfigELCCamInfoViewModel;

            if(configurationInfo == null)
                return DependencyProperty.UnsetValue;

            //image brush requested
            if(targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_ELCCam420");
            }

            //image source requested
            if(targetType == typeof(ImageSource))
            {
                // The image inside the brush resource is preferred, and a standalone image source
                // is looked up only when no brush is found.
                ImageBrush brush = FindImageBrush("IDI_ELCCam420");
                if(brush != null)
                {
                    return brush.ImageSource;
                }
                return FindImageSource("IDI_ELCCam420");
            }

            //unsupported type
            return DependencyProperty.UnsetValue;
        }
    }
}
