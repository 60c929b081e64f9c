/*
 * Builds an 80-size status overlay for a device tile from the item's StatusIcon. StatusIcon picks
 * an add-on brush or image source and drives the Download and WorkindicatorState visibilities. A
 * binding with target type object instead receives a translated status text, with the info text in
 * parentheses. Each branch returns directly; unmatched targets or parameters and non-item values
 * end in DependencyProperty.UnsetValue.
 */
using FenraNo.Manager;
using System;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCDeviceToAdditionalResourceConverter : SiCTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return DependencyProperty.UnsetValue;

            if (!(value is SiCSelectionListItemAutoModel item)) return DependencyProperty.UnsetValue;

            // StatusIcon is unboxed, so the item must hold a SiEDeviceStatusIcon there.
            VelleVan.Consts.SiEDeviceStatusIcon statusIcon =
                (VelleVan.Consts.SiEDeviceStatusIcon)item.GetProperty("StatusIcon");

            if (targetType == typeof(Brush))
            {
                // Unknown, MachineWarning and DeviceErrorOffCam give no brush, and the last two
                // are signalled through the Visibility branch instead; None returns null directly.
                ImageBrush imgBrsh = null;
                switch (statusIcon)
                {
                    case VelleVan.Consts.SiEDeviceStatusIcon.Unknown:
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Question:
                        imgBrsh = FindImageBrush("IDI_Addon_Question80");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Ok:
                        imgBrsh = FindImageBrush("IDI_Addon_OK80");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Warning:
                        imgBrsh = FindImageBrush("IDI_Addon_ExclamnationYellow80");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.MachineError:
                        imgBrsh = FindImageBrush("IDI_Addon_ExclamnationRed80");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.MachineWarning:
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.DeviceErrorOffCam:
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.None:
                        return null;
                    case VelleVan.Consts.SiEDeviceStatusIcon.WorkIndicator:
                        imgBrsh = FindImageBrush("IDI_Addon_Busy80");
                        break;
                }
                return imgBrsh;
            }
            else if (targetType == typeof(ImageSource))
            {
                // Uses the same icon keys as the Brush switch, so both switches must change
                // together.
                ImageSource imgSource = null;
                switch (statusIcon)
                {
                    case VelleVan.Consts.SiEDeviceStatusIcon.Unknown:
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Question:
                        imgSource = FindImageSource("IDI_Addon_Question80");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Ok:
                        imgSource = FindImageSource("IDI_Addon_OK80");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Warning:
                        imgSource = FindImageSource("IDI_Addon_ExclamnationYellow80");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.MachineError:
                        imgSource = FindImageSource("IDI_Addon_ExclamnationRed80");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.MachineWarning:
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.DeviceErrorOffCam:
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.None:
                        return null;
                    case VelleVan.Consts.SiEDeviceStatusIcon.WorkIndicator:
                        imgSource = FindImageSource("IDI_Addon_Busy80");
                        break;
                }
                return imgSource;
            }
            else if (targetType == typeof(Visibility))
            {
                // A null or other parameter leaves the branch and returns UnsetValue; there is no
                // StatusBubble case here, unlike the 420-size converter.
                if (parameter != null)
                {
                    if (parameter.Equals("Download"))
                    {
                        if (statusIcon.Equals(VelleVan.Consts.SiEDeviceStatusIcon.DeviceErrorOffCam))
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                    else if (parameter.Equals("WorkindicatorState"))
                    {
                        if (statusIcon.Equals(VelleVan.Consts.SiEDeviceStatusIcon.MachineWarning))
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                }
            }
            else if (targetType == typeof(object))
            {
                // The text is served only to target type object, so a binding whose target type is
                // string gets UnsetValue; DeviceStatus and DeviceFamily must hold their enum
                // types.
                VelleVan.Consts.SiEDeviceStatus deviceStatus =
                    (VelleVan.Consts.SiEDeviceStatus)item.GetProperty("DeviceStatus");

                string retValue = string.Empty;

                VelleVan.Consts.SiEDeviceFamily deviceFamily = (VelleVan.Consts.SiEDeviceFamily)item.GetProperty("DeviceFamily");
                // Only OFFLINE uses a family key: OFFLINE on Furnace gives "IDS_Furnace_OFFLINE",
                // while Unknown or unlisted families use "IDS_OFFLINE".
                if (deviceStatus.Equals(VelleVan.Consts.SiEDeviceStatus.OFFLINE))
                {
                    switch (deviceFamily)
                    {
                        case VelleVan.Consts.SiEDeviceFamily.Unknown:
                            retValue = SiCLanguageManager.TranslateString("IDS_" + deviceStatus, string.Empty);
                            break;
                        case VelleVan.Consts.SiEDeviceFamily.Mill:
                            retValue = SiCLanguageManager.TranslateString("IDS_Mill_" + deviceStatus, string.Empty);
                            break;
                        case VelleVan.Consts.SiEDeviceFamily.Acquire:
                            retValue = SiCLanguageManager.TranslateString("IDS_Aquire_" + deviceStatus, string.Empty);
                            break;
                        case VelleVan.Consts.SiEDeviceFamily.Furnace:
                            retValue = SiCLanguageManager.TranslateString("IDS_Furnace_" + deviceStatus, string.Empty);
                            break;
                        default:
                            retValue = SiCLanguageManager.TranslateString("IDS_" + deviceStatus, string.Empty);
                            break;
                    }
                }
                else if (!deviceStatus.Equals(VelleVan.Consts.SiEDeviceStatus.SHOW_NOTHING))
                {
                    // SHOW_NOTHING skips translation and keeps the text empty, which later returns
                    // string.Empty whatever the info text is.
                    retValue = SiCLanguageManager.TranslateString("IDS_" + deviceStatus, string.Empty);
                }

                string infotext = item.GetProperty("InfoText") as string;
                if (retValue != null && retValue.Length > 0)
                {
                    if (infotext != null && !infotext.Equals(string.Empty) && !infotext.Equals(" "))
                    {
                        retValue = string.Format("{0}{1}{2}{3}", retValue, " (", infotext, ")");
                        return retValue;
                    }
                    return retValue;
                }
                return string.Empty;
            }
            return DependencyProperty.UnsetValue;
        }
    }
}
