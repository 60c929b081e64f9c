/*
 * Maps any SiCConfigInEos2MInfoViewModel to the fixed image resource "IDI_InEos2M420". Brush
 * targets get it as an ImageBrush and ImageSource targets as an ImageSource; the view model's data
 * is never read. A null value, another view-model type or any other target type returns
 * DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;

using VelleVan.Consts;
using FenraNo.Manager;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCConfigInEos2MInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        #region IValueConverter

        #region Methods

        public override Object Convert(Object           value,
                                       Type             targetType, 
                                       Object           parameter, 
                                       CultureInfo      culture)
        {
            // Init return value
            Object returnValue = System.Windows.DependencyProperty.UnsetValue;

            // Destructure incoming value
            if (value == null) return returnValue;
            SiCConfigInEos2MInfoViewModel item = value as SiCConfigInEos2MInfoViewModel;
            // Only the runtime type is checked; a different view model leaves UnsetValue so the
            // binding falls back.
            if (item == null) return returnValue;

            // Retrieve resource for xlator data type
            if (targetType == typeof(System.Windows.Media.Brush))
            {
                // Image should contain source "IDI_InEos2M420"
                returnValue = FindImageBrush("IDI_InEos2M420");
            }
            else if (targetType == typeof(System.Windows.Media.ImageSource))
            {
                // The brush lookup comes first and its ImageSource is reused. Only if no brush
                // exists under the key does FindImageSource try the same key directly.
                System.Windows.Media.ImageBrush imgBrush = FindImageBrush("IDI_InEos2M420");
                if (imgBrush != null)
                {
                    returnValue = imgBrush.ImageSource;
                }
                else
                {
                    returnValue = FindImageSource("IDI_InEos2M420");
                }
            }

            // Return
            return returnValue;
        }

        #endregion
        #endregion
    }
}
