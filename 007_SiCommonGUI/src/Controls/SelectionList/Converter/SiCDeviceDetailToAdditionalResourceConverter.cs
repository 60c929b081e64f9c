/*
 * Turns a selection-list item into the status overlay for a device tile, using the 420-size
 * images. The item's StatusIcon picks an add-on brush or image source and drives two Visibility
 * switches. Together with DeviceStatus, DeviceFamily and InfoText, the item also yields a
 * translated status text. Convert dispatches on the binding's target type, and both the string
 * target and the StatusBubble visibility go through GetReturnText, so the bubble follows that
 * text. A non-item value, or any target or parameter it does not handle, returns
 * DependencyProperty.UnsetValue, so WPF uses the binding's fallback value.
 */
using FenraNo.Manager;
using System;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCDeviceDetailToAdditionalResourceConverter : SiCTileResourceConverterBase
    {
        /// <summary>
        /// Each branch reads only from the item, so one item can feed several bindings on the same
        /// tile, each with its own target type and parameter.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return DependencyProperty.UnsetValue;

            if (!(value is SiCSelectionListItemAutoModel item)) return DependencyProperty.UnsetValue;

            // The property is unboxed, so the item must hold a SiEDeviceStatusIcon under
            // StatusIcon; a missing or differently typed value throws instead of returning
            // UnsetValue.
            VelleVan.Consts.SiEDeviceStatusIcon statusIcon =
                (VelleVan.Consts.SiEDeviceStatusIcon)item.GetProperty("StatusIcon");

            if (targetType == typeof(Brush))
            {
                // Unknown, MachineWarning and DeviceErrorOffCam leave the brush null, so no
                // overlay is drawn for them; the last two are shown through the Visibility
                // switches instead.
                ImageBrush imgBrsh = null;
                switch (statusIcon)
                {
                    case VelleVan.Consts.SiEDeviceStatusIcon.Unknown:
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Question:
                        imgBrsh = FindImageBrush("IDI_Addon_Question420");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Ok:
                        imgBrsh = FindImageBrush("IDI_Addon_OK420");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Warning:
                        imgBrsh = FindImageBrush("IDI_Addon_ExclamnationYellow420");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.MachineError:
                        imgBrsh = FindImageBrush("IDI_Addon_ExclamnationRed420");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.MachineWarning:
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.DeviceErrorOffCam:
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.None:
                        // None returns null directly, the same result the null brush gives for the
                        // empty cases.
                        return null;
                    case VelleVan.Consts.SiEDeviceStatusIcon.WorkIndicator:
                        imgBrsh = FindImageBrush("IDI_Addon_Busy420");
                        break;
                }
                return imgBrsh;
            }
            else if (targetType == typeof(ImageSource))
            {
                // Uses the same keys as the Brush switch, so an icon change must be made in both
                // switches.
                ImageSource imgSource = null;
                switch (statusIcon)
                {
                    case VelleVan.Consts.SiEDeviceStatusIcon.Unknown:
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Question:
                        imgSource = FindImageSource("IDI_Addon_Question420");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Ok:
                        imgSource = FindImageSource("IDI_Addon_OK420");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Warning:
                        imgSource = FindImageSource("IDI_Addon_ExclamnationYellow420");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.MachineError:
                        imgSource = FindImageSource("IDI_Addon_ExclamnationRed420");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.MachineWarning:
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.DeviceErrorOffCam:
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.None:
                        return null;
                    case VelleVan.Consts.SiEDeviceStatusIcon.WorkIndicator:
                        imgSource = FindImageSource("IDI_Addon_Busy420");
                        break;
                }
                return imgSource;
            }
            else if (targetType == typeof(Visibility))
            {
                // A null or unknown parameter leaves this branch and returns UnsetValue rather
                // than a visibility.
                if (parameter != null)
                {
                    // Download is shown only for DeviceErrorOffCam and WorkindicatorState only for
                    // MachineWarning, the two states the image switches leave without a picture.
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

                    if (parameter.Equals("WorkindicatorState"))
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

                    if (parameter.Equals("StatusBubble"))
                    {
                        // Hidden, unlike Collapsed, keeps the bubble's layout space, so the tile
                        // does not shift when the text comes and goes; an empty text, as when no
                        // status is translated and the info text is ignored, hides it.
                        if (GetReturnText(item).Length > 1)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Hidden;
                        }
                    }
                }
            }
            else if (targetType == typeof(string))
            {
                return GetReturnText(item);
            }
            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Builds the status text from a translation keyed by the device status, with the info text
        /// appended after one space.
        /// </summary>
        private string GetReturnText(SiCSelectionListItemAutoModel item)
        {
            // DeviceStatus and DeviceFamily are unboxed too, so both must be present with these
            // enum types.
            VelleVan.Consts.SiEDeviceStatus deviceStatus =
                (VelleVan.Consts.SiEDeviceStatus)item.GetProperty("DeviceStatus");

            string infotext = item.GetProperty("InfoText") as string;

            string retValue = string.Empty;

            VelleVan.Consts.SiEDeviceFamily deviceFamily = (VelleVan.Consts.SiEDeviceFamily)item.GetProperty("DeviceFamily");
            // Only OFFLINE picks a family-specific key: OFFLINE on a Mill gives
            // "IDS_Mill_OFFLINE", while Unknown and unlisted families use "IDS_OFFLINE".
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
                // Every other status uses "IDS_" plus the enum name; SHOW_NOTHING skips
                // translation and keeps the text empty.
                retValue = SiCLanguageManager.TranslateString("IDS_" + deviceStatus, string.Empty);
            }

            // A null translation becomes empty, so the Length test in the StatusBubble branch and
            // string.Format never see null.
            retValue = retValue ?? string.Empty;

            if (!VelleVan.Consts.SiSStringTemplates.IsIgnore(infotext))
            {
                retValue = string.Format("{0}{1}{2}", retValue, " ", infotext);
            }

            return retValue;
        }
    }
}
