/*
 * Derives the status overlay, the visibility flags and the status text for a device configuration
 * tile from the view model's StatusIcon, DeviceStatus, DeviceFamily and InfoText. Brush and
 * ImageSource targets map StatusIcon to one of the add-on icons, and None, uPC, Download and
 * WorkIndicator produce no icon. Visibility targets use the parameter to pick which element is
 * being asked about. Object targets build the status line by translating DeviceStatus, with
 * family-specific keys while busy, and append InfoText in parentheses.
 */
using VelleVan.Consts;
using VelleVan.Data;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCConfigDeviceInfoViewModelToAdditionalResourceConverter : SiCViewModelTileResourceConverterBase
    {
        #region IValueConverter

        public override object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // Values of another type become null through the as-cast and are rejected next with
            // UnsetValue.
            SiCConfigDeviceInfoViewModel item = value as SiCConfigDeviceInfoViewModel;

            if (item == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // StatusIcon drives the image and visibility branches, while DeviceStatus, a separate
            // property, is read only in the text branch.
            SiEDeviceStatusIcon statusIcon = item.StatusIcon;

            // Brush
            if (targetType == typeof(Brush))
            {
                ImageBrush returnIcon = null;
                switch (statusIcon)
                {
//SuppressWarning
                    case SiEDeviceStatusIcon.None:
                        break;
                    case SiEDeviceStatusIcon.Question:
                        returnIcon = FindImageBrush("IDI_Addon_Question80");
                        break;
                    case SiEDeviceStatusIcon.OK:
                        returnIcon = FindImageBrush("IDI_Addon_OK80");
                        break;
                    case SiEDeviceStatusIcon.Warn:
                        returnIcon = FindImageBrush("IDI_Addon_ExclamnationYellow80");
                        break;
                    case SiEDeviceStatusIcon.Error:
                        returnIcon = FindImageBrush("IDI_Addon_ExclamnationRed80");
                        break;
//SuppressWarning
                    case SiEDeviceStatusIcon.uPC:
                        break;
//SuppressWarning
                    case SiEDeviceStatusIcon.Download:
                        break;
//SuppressWarning
                    case SiEDeviceStatusIcon.WorkIndicator:
                        // WorkIndicator returns null at once, which gives the same result as the
                        // null left by the cases that only break.
                        return null;
                    case SiEDeviceStatusIcon.Busy:
                        returnIcon = FindImageBrush("IDI_Addon_Busy80");
                        break;
                    default:
                        break;
                }

               // Null rather than UnsetValue is returned for statuses without an icon, so the
               // overlay property is set to no brush.
               return returnIcon;

            }
            else if (targetType == typeof(ImageSource))
            {
                ImageSource returnIcon = null;
                switch (statusIcon)
                {
//SuppressWarning
                    case SiEDeviceStatusIcon.None:
                        break;
                    case SiEDeviceStatusIcon.Question:
                        returnIcon = FindImageSource("IDI_Addon_Question80");
                        break;
                    case SiEDeviceStatusIcon.OK:
                        returnIcon = FindImageSource("IDI_Addon_OK80");
                        break;
                    case SiEDeviceStatusIcon.Warn:
                        returnIcon = FindImageSource("IDI_Addon_ExclamnationYellow80");
                        break;
                    case SiEDeviceStatusIcon.Error:
                        returnIcon = FindImageSource("IDI_Addon_ExclamnationRed80");
                        break;
//SuppressWarning
                    case SiEDeviceStatusIcon.uPC:
                        break;
//SuppressWarning
                    case SiEDeviceStatusIcon.Download:
                        break;
//SuppressWarning
                    case SiEDeviceStatusIcon.WorkIndicator:
                        return null;
                    case SiEDeviceStatusIcon.Busy:
                        returnIcon = FindImageSource("IDI_Addon_Busy80");
                        break;
                    default:
                        break;
                }

                return returnIcon;
            }
            else if (targetType == typeof(Visibility))
            {
                // The parameter names the element being shown. "Download" is Visible only for the
                // Download status, "WorkindicatorState" only for uPC, and "StatusPath" for Warn,
                // Error or Busy. Every other status gives Collapsed.
                if (parameter.Equals("Download"))
                {
                    if (statusIcon.Equals(SiEDeviceStatusIcon.Download))
                    {
                        return Visibility.Visible;
                    }
                    else
                        return Visibility.Collapsed;
                }
                else if (parameter.Equals("WorkindicatorState"))
                {
                    if (statusIcon.Equals(SiEDeviceStatusIcon.uPC))
                    {
                        return Visibility.Visible;
                    }
                    else
                        return Visibility.Collapsed;
                }
                else if (parameter.Equals("StatusPath"))
                {
                    if (statusIcon == SiEDeviceStatusIcon.Warn ||
                        statusIcon == SiEDeviceStatusIcon.Error ||
                        statusIcon == SiEDeviceStatusIcon.Busy) return Visibility.Visible;
                    else
                        return Visibility.Collapsed;
                }
            }
            else if (targetType == typeof(object))
            {
                // convert text using resource manager  
                SiEDeviceStatus deviceStatus = item.DeviceStatus;
                // The text starts empty so that an Unknown status, which is never translated,
                // reaches the final check with no text and returns an empty string.
                string DeviceStatusText = string.Empty;
                SiEDeviceFamily deviceFamily = item.DeviceFamily;
                // If Mill is in busystate show busy state depending on device
                if (deviceStatus == SiEDeviceStatus.Busy)
                {
                    // While busy, the key gains a family prefix. Evvovik_Connect_Mill looks up
                    // "IDS_Mill_Busy", Evvovik_Connect_Acquire "IDS_Aquire_Busy" and
                    // Evvovik_Connect_Furnace "IDS_Furnace_Busy". Unknown, Count and any other
                    // family use the generic "IDS_Busy".
                    switch (deviceFamily)
                    {
                        case SiEDeviceFamily.Evvovik_Connect_Mill:
                            DeviceStatusText = SiCLanguageManager.TranslateString("IDS_Mill_" + deviceStatus, "");
                            break;
                        case SiEDeviceFamily.Evvovik_Connect_Acquire:
                            DeviceStatusText = SiCLanguageManager.TranslateString("IDS_Aquire_" + deviceStatus, "");
                            break;
                        case SiEDeviceFamily.Evvovik_Connect_Furnace:
                            DeviceStatusText = SiCLanguageManager.TranslateString("IDS_Furnace_" + deviceStatus, "");
                            break;
//SuppressWarning
                        case SiEDeviceFamily.Unknown:
                        case SiEDeviceFamily.Count:
                        default:
                            DeviceStatusText = SiCLanguageManager.TranslateString("IDS_" + deviceStatus, "");
                            break;

                    }
                }
                else if (deviceStatus != SiEDeviceStatus.Unknown)
                {
                    DeviceStatusText = SiCLanguageManager.TranslateString("IDS_" + deviceStatus, "");


                }
                string infoTextStatus = item.InfoText;
                // A null or empty translation returns an empty string even when InfoText is set,
                // so InfoText is never shown on its own.
                if (DeviceStatusText != null && DeviceStatusText.Length > 0)
                {
                    // InfoText is appended only when it is not null, empty or a single space, so a
                    // status text S with InfoText "x" becomes "S (x)".
                    if (infoTextStatus != null && infoTextStatus != string.Empty && infoTextStatus != " ")
                    {
                        DeviceStatusText = string.Format("{0}{1}{2}{3}", DeviceStatusText, " (", infoTextStatus, ")");
                        return DeviceStatusText;
                    }
                    else
                    {
                        return DeviceStatusText;
                    }
                }

                return string.Empty;
            }

            // This line is reached by Visibility targets whose parameter matched none of the three
            // names and by any other target type.
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
