/*
 * Provides the main image and caption for a device-configuration tile from a
 * SiCDeviceConfigurationMCLViewModel, based on its MCLType. Only a null or "AutomationID"
 * parameter is handled. MCL_CS and MCL_LS map to the "IDI_MCLCS" and "IDI_MCLLS" images. String
 * targets get the MCLType for automation and the serial number otherwise. Any other parameter,
 * device type or target type returns DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;

using VelleVan.Consts;
using FenraNo.Manager;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCDeviceConfigurationMCLViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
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
            SiCDeviceConfigurationMCLViewModel item = value as SiCDeviceConfigurationMCLViewModel;
            if (item == null) return returnValue;

            SiEDeviceType MCLType = item.MCLType;

            if (parameter == null || parameter.Equals("AutomationID"))
            {
                if (targetType == typeof(System.Windows.Media.Brush))
                {
                    // Device types other than MCL_CS and MCL_LS break out and return UnsetValue,
                    // leaving the image to the binding's fallback.
                    switch (MCLType)
                    {
                        case SiEDeviceType.MCL_CS:
                            return returnValue = FindImageBrush("IDI_MCLCS");
                        case SiEDeviceType.MCL_LS:
                            return returnValue = FindImageBrush("IDI_MCLLS");
                        default:
                            break;
                    }
                }
                else if (targetType == typeof(System.Windows.Media.ImageSource))
                {
                    // Same two keys as the Brush branch, resolved through FindImageSource.
                    switch (MCLType)
                    {
                        case SiEDeviceType.MCL_CS:
                            return returnValue = FindImageSource("IDI_MCLCS");
                        case SiEDeviceType.MCL_LS:
                            return returnValue = FindImageSource("IDI_MCLLS");
                        default:
                            break;
                    }
                }
                else if (targetType == typeof(System.String))
                {
                    if (parameter != null && parameter.Equals("AutomationID"))
                    {
                        // Returns the SiEDeviceType value boxed as an enum, not as a string.
                        return returnValue = MCLType;
                    }

                    // Look up String
                    String deviceName = item.SerialNumber;
                    // The caption is the serial number, despite the local name deviceName; a null
                    // serial leaves UnsetValue.
                    if (deviceName != null)
                    {
                        returnValue = deviceName;
                    }
                }
            }

            // Return
            return returnValue;
        }
        #endregion
        #endregion
    }
}
