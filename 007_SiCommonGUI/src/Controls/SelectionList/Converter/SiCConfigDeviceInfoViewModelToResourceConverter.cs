/*
 * Converts a SiCConfigDeviceInfoViewModel on a selection-list tile into the value the binding's
 * target type asks for. Brush and ImageSource targets get the image keyed by the device type.
 * String targets get the device name, or an automation ID built from the serial number. Images are
 * looked up through the base-class helpers FindImageBrush and FindImageSource. A null value,
 * another view-model type, an unhandled target type or a null device name leaves
 * DependencyProperty.UnsetValue, so WPF uses the binding's fallback value.
 */
using System;
using System.Globalization;

using VelleVan.Consts;
using FenraNo.Manager;

using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCConfigDeviceInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        #region IValueConverter

        #region Methods

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Init return value
            Object returnValue = System.Windows.DependencyProperty.UnsetValue;

            if (value != null)
            { 
                SiCConfigDeviceInfoViewModel item = value as SiCConfigDeviceInfoViewModel;

                if (item != null)
                {
                    // The enum member's name becomes part of the resource key, e.g.
                    // SiEDeviceType.MCL_CS gives "IDI_MCL_CS80", so renaming a member changes the
                    // key it must match.
                    SiEDeviceType deviceType = item.DeviceType;
                    string deviceName = item.DeviceName;

                    if (targetType == typeof(System.Windows.Media.Brush))
                    {
                        // Brush should contain source "IDI_XXX80"
                        returnValue = FindImageBrush("IDI_" + deviceType.ToString() + "80");
                    }
                    else if (targetType == typeof(System.Windows.Media.ImageSource))
                    {
                        // The brush lookup comes first and its ImageSource is unwrapped.
                        // FindImageSource with the same key is asked only when no brush is found.
                        System.Windows.Media.ImageBrush imgBrush = FindImageBrush("IDI_" + deviceType.ToString() + "80");
                        if (imgBrush != null)
                        {
                            returnValue = imgBrush.ImageSource;
                        }
                        else
                        {
                            returnValue = FindImageSource("IDI_" + deviceType.ToString() + "80");
                        }
                    }
                    else if (targetType == typeof(string))
                    {
                        // This null check comes before the parameter test, so a null device name
                        // gives UnsetValue even when an automation ID was requested.
                        if (deviceName != null)
                        {
                            if (parameter != null && parameter.Equals("AutomationID"))
                            {
                                // The automation ID uses the serial number, not the name, e.g.
                                // serial 7 gives "ConfigDevice_ID7".
                                returnValue = String.Format("ConfigDevice_ID{0}", item.DeviceSerialNo);
                            }
                            else
                            {
                                returnValue = deviceName.ToString();
                            }
                        }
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
