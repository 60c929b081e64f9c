/*
 * Maps any SiCConfigInEosBlueInfoViewModel to the fixed image resource "IDI_InEosBlue420". Brush
 * targets get the ImageBrush and ImageSource targets get that brush's ImageSource; nothing in the
 * view model is read. A null value, another type or any other target type yields
 * DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;

using VelleVan.Consts;
using FenraNo.Manager;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCConfigInEosBlueInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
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
            SiCConfigInEosBlueInfoViewModel item = value as SiCConfigInEosBlueInfoViewModel;
            // A value of any other type stops here with UnsetValue.
            if (item == null) return returnValue;

            // Retrieve resource for xlator data type
            if (targetType == typeof(System.Windows.Media.Brush))
            {
                // Image should contain source "IDI_InEosBlue420"
                returnValue = FindImageBrush("IDI_InEosBlue420");
            }
            else if (targetType == typeof(System.Windows.Media.ImageSource))
            {
                // The only lookup for ImageSource targets is the brush; there is no
                // FindImageSource step. When no brush is found, returnValue stays UnsetValue.
                System.Windows.Media.ImageBrush imgBrush = FindImageBrush("IDI_InEosBlue420");
                if (imgBrush != null)
                {
                    returnValue = imgBrush.ImageSource;
                }
            }

            // Return
            return returnValue;
        }

        #endregion
        #endregion
    }
}
