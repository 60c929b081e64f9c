/*
 * Maps a device info view model to a binding value according to the requested target type: an
 * image resource for its device type, an automation id string, or its name. A null value, a value
 * of another type, or an unhandled target gives UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCDeviceInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        #region IValueConverter Members
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object res = DependencyProperty.UnsetValue;
            if (value != null)
            {
                var device = value as ViewModel.Data.SiCDeviceInfoViewModel;
                if (device != null)
                {
                    var type = device.DeviceType;
                    string name = device.Name;

                    if (targetType == typeof(System.Windows.Media.Brush))
                    {
                        // The key is "IDI_", then the device type's string form, then "80". Brush
                        // and ImageSource requests use the same key.
                        res = FindImageBrush("IDI_" + type + "80");
                    }
                    else if (targetType == typeof(System.Windows.Media.ImageSource))
                    {
                        res = FindImageSource("IDI_" + type + "80");
                    }
                    else if (targetType == typeof(string) && name != null)
                    {
                        // A null Name blocks both string results, including the AutomationID one,
                        // which reads only SerialNumber.
                        if (parameter != null && parameter.Equals("AutomationID"))
                        {
                            // Serial number 1234, for example, gives "Device_ID1234".
                            res = String.Format("Device_ID{0}", device.SerialNumber);
                        }
                        else
                        {
                            res = name.ToString();
                        }
                    }
                }
            }
            return res;
        }
        #endregion
    }
}
