/*
 * Maps an item's MCXLType to a mill tile's picture, label, automation id and serial number, and to
 * an extra visibility switch. Convert branches on the binding's target type. Brush and ImageSource
 * share one type-to-key table, and for the string target the converter parameter picks what is
 * returned. Types without an entry, and any target, parameter or missing property it does not
 * handle, return DependencyProperty.UnsetValue so the binding falls back.
 */
using VelleVan.Consts;
using FenraNo.Manager;
using System;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCDeviceMCXLToResourceConverter : SiCTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return DependencyProperty.UnsetValue;

            if (!(value is SiCSelectionListItemAutoModel item)) return DependencyProperty.UnsetValue;

            // MCXLType is unboxed, so the item must store a SiEDeviceType there, even for the
            // Visibility target.
            SiEDeviceType MCXLType = (SiEDeviceType)item.GetProperty("MCXLType");

            if (targetType == typeof(Brush))
            {
                // Some keys carry the 420 size suffix and some do not (IDI_MCXLCS, IDI_MCXLLS), so
                // a new type needs its exact resource key rather than a built pattern.
                switch (MCXLType)
                {
                    case SiEDeviceType.MCXLCS:
                        return FindImageBrush("IDI_MCXLCS");
                    case SiEDeviceType.MCXL_HE:
                        return FindImageBrush("IDI_MC_XL_HE420");
                    case SiEDeviceType.MCXL_LS:
                        return FindImageBrush("IDI_MCXLLS");
                    case SiEDeviceType.MCXL_LAB15:
                        return FindImageBrush("IDI_MC_XL_LAB15420");
                    case SiEDeviceType.MCXL_VA:
                        return FindImageBrush("IDI_MC_XL_VA420");
                    case SiEDeviceType.MCXL_VX:
                        return FindImageBrush("IDI_MC_XL_VX420");
                    case SiEDeviceType.DMU:
                        return FindImageBrush("IDI_MC_D12420");
                    case SiEDeviceType.HTC_ROCKET:
                        return FindImageBrush("IDI_HTC_Rocket420");
                    // These listed types and any other value break out of the switch and return
                    // UnsetValue, so no device image is shown for them.
                    case SiEDeviceType.Unknown:
                    case SiEDeviceType.MILL_S:
                    case SiEDeviceType.MCL_40V:
                    case SiEDeviceType.MCLS_40V:
                    case SiEDeviceType.EDU_LASER:
                    case SiEDeviceType.EDU_MILL:
                    case SiEDeviceType.Invalid:
                        break;
                    default:
                        break;
                }
            }
            else if (targetType == typeof(ImageSource))
            {
                // Must stay in step with the Brush table; a type added to only one table shows in
                // one kind of binding and not the other.
                switch (MCXLType)
                {
                    case SiEDeviceType.MCXLCS:
                        return FindImageSource("IDI_MCXLCS");
                    case SiEDeviceType.MCXL_HE:
                        return FindImageSource("IDI_MC_XL_HE420");
                    case SiEDeviceType.MCXL_LS:
                        return FindImageSource("IDI_MCXLLS");
                    case SiEDeviceType.MCXL_LAB15:
                        return FindImageSource("IDI_MC_XL_LAB15420");
                    case SiEDeviceType.MCXL_VA:
                        return FindImageSource("IDI_MC_XL_VA420");
                    case SiEDeviceType.MCXL_VX:
                        return FindImageSource("IDI_MC_XL_VX420");
                    case SiEDeviceType.DMU:
                        return FindImageSource("IDI_MC_D12420");
                    case SiEDeviceType.HTC_ROCKET:
                        return FindImageSource("IDI_HTC_Rocket420");
                    case SiEDeviceType.Unknown:
                    case SiEDeviceType.MILL_S:
                    case SiEDeviceType.MCL_40V:
                    case SiEDeviceType.MCLS_40V:
                    case SiEDeviceType.EDU_LASER:
                    case SiEDeviceType.EDU_MILL:
                    case SiEDeviceType.Invalid:
                        break;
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
                        return MCXLType.ToString();
                    }
                    else if (parameter.Equals("MCXLType"))
                    {
                        // Starts empty, not null, so a type without a label case returns an empty
                        // string rather than UnsetValue.
                        string text = string.Empty;
                        switch (MCXLType)
                        {
                            // MCXLCS, MCXL_LS and MCXL_LAB15 share the IDS_MCXL label and differ
                            // only in their images.
                            case SiEDeviceType.MCXLCS:
                                text = SiCLanguageManager.TranslateString("IDS_MCXL", string.Empty);
                                break;
                            case SiEDeviceType.MCXL_LS:
                                text = SiCLanguageManager.TranslateString("IDS_MCXL", string.Empty);
                                break;
                            case SiEDeviceType.MCXL_LAB15:
                                text = SiCLanguageManager.TranslateString("IDS_MCXL", string.Empty);
                                break;
                            case SiEDeviceType.MCXL_HE:
                                text = SiCLanguageManager.TranslateString("IDS_MCXL_HE", string.Empty);
                                break;
                            case SiEDeviceType.MCXL_VA:
                                text = SiCLanguageManager.TranslateString("IDS_MCXL_VA", string.Empty);
                                break;
                            case SiEDeviceType.MCXL_VX:
                                text = SiCLanguageManager.TranslateString("IDS_MCXL_VX", string.Empty);
                                break;
                            case SiEDeviceType.DMU:
                                text = SiCLanguageManager.TranslateString("IDS_DMU", string.Empty);
                                break;
                            case SiEDeviceType.HTC_ROCKET:
                                text = SiCLanguageManager.TranslateString("IDS_HTC_Rocket", string.Empty);
                                break;
                            default:
                                break;
                        }

                        // Only a null translation falls through to UnsetValue here.
                        if (text != null)
                        {
                            return text;
                        }
                    }
                    else if (parameter.Equals("SerialNumber"))
                    {
                        // A missing or non-string SerialNumber falls through to UnsetValue.
                        string serialNumber = item.GetProperty("SerialNumber") as string;

                        if (serialNumber != null)
                        {
                            return serialNumber;
                        }
                    }
                }
            }
            else if (targetType == typeof(Visibility))
            {
                // Only MCXL_VX and MCXL_VA make the bound element visible; every other type
                // collapses it, and the parameter is not read here.
                if (MCXLType.Equals(SiEDeviceType.MCXL_VX) || MCXLType.Equals(SiEDeviceType.MCXL_VA))
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }

            return DependencyProperty.UnsetValue;
        }
    }
}
