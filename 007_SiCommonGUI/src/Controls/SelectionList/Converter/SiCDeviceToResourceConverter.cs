/*
 * Gives a device tile its picture and caption. The image key is "IDI_" plus the DeviceType name
 * plus "80", so a type D uses "IDI_D80". The string target returns the item's Name, or, with the
 * AutomationID parameter, an id built from the serial number. A single retValue starting as
 * DependencyProperty.UnsetValue is returned, so every unmatched case falls back.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCDeviceToResourceConverter : SiCTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object retValue = DependencyProperty.UnsetValue;

            if (value != null)
            {
                if (value is SiCSelectionListItemAutoModel item)
                {
                    // DeviceType is unboxed, so it must hold a SiEDeviceType.
                    VelleVan.Consts.SiEDeviceType deviceType =
                        (VelleVan.Consts.SiEDeviceType)item.GetProperty("DeviceType");
                    // A null or non-string Name makes the string target return UnsetValue, even
                    // for the automation id.
                    string name = item.GetProperty("Name") as string;
                    if (targetType == typeof(Brush))
                    {
                        retValue = FindImageBrush("IDI_" + deviceType.ToString() + "80");
                    }
                    if (targetType == typeof(ImageSource))
                    {
                        retValue = FindImageSource("IDI_" + deviceType.ToString() + "80");
                    }
                    else if (targetType == typeof(string))
                    {
                        if (name != null)
                        {
                            if (parameter != null && parameter.Equals("AutomationID"))
                            {
                                // Serial S gives "Device_ID" followed by S; a missing serial
                                // formats as plain "Device_ID".
                                retValue = string.Format("Device_ID{0}", item.GetProperty("SerialNumber"));
                            }
                            else
                            {
                                retValue = name.ToString();
                            }
                        }
                    }
                }
            }
            return retValue;
        }
    }
}
