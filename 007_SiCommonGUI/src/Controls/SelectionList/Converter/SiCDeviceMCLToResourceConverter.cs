/*
 * Maps an item's MCLType to a device picture or a string for a tile. MCLCS and MCLLS each have
 * their own image key. The string target yields either the enum name as automation id or the
 * item's serial number. Only a null parameter or "AutomationID" is served; any other parameter,
 * type or missing value ends in DependencyProperty.UnsetValue.
 */
using VelleVan.Consts;
using FenraNo.Manager;
using System;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCDeviceMCLToResourceConverter : SiCTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return DependencyProperty.UnsetValue;

            if (value is SiCSelectionListItemAutoModel)
            {
                if (!(value is SiCSelectionListItemAutoModel item)) return DependencyProperty.UnsetValue;

                // MCLType is unboxed, so the item must hold a SiEDeviceType there.
                SiEDeviceType TopicMCLType = (SiEDeviceType)item.GetProperty("MCLType");

                // The image branches sit inside this test, so an image binding that passes any
                // other parameter gets UnsetValue.
                if (parameter == null || parameter.Equals("AutomationID"))
                {
                    if (targetType == typeof(Brush))
                    {
                        switch (TopicMCLType)
                        {
                            case SiEDeviceType.MCLCS:
                                // Any type other than MCLCS and MCLLS breaks out of the switch and
                                // ends in UnsetValue, so no picture is drawn.
                                return FindImageBrush("IDI_MCLCS");
                            case SiEDeviceType.MCLLS:
                                return FindImageBrush("IDI_MCLLS");
                            default:
                                break;
                        }
                    }
                    else if (targetType == typeof(ImageSource))
                    {
                        switch (TopicMCLType)
                        {
                            case SiEDeviceType.MCLCS:
                                return FindImageSource("IDI_MCLCS");
                            case SiEDeviceType.MCLLS:
                                return FindImageSource("IDI_MCLLS");
                            default:
                                break;
                        }
                    }
                    else if (targetType == typeof(string))
                    {
                        if (parameter != null)
                        {
                            if (parameter.Equals("AutomationID"))
                            {
                                // The automation id is the name of the enum value.
                                return TopicMCLType.ToString();
                            }
                        }

                        // Reached with a null parameter; a missing or non-string SerialNumber
                        // yields UnsetValue.
                        string serialNumber = item.GetProperty("SerialNumber") as string;

                        if (serialNumber != null)
                        {
                            return serialNumber;
                        }
                    }
                }
            }

            return DependencyProperty.UnsetValue;
        }
    }
}
