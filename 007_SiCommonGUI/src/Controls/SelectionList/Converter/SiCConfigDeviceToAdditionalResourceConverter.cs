/*
 * Produces the secondary content of a device tile from one selection-list item, with the binding's
 * target type choosing what comes back. Brush and ImageSource targets map the item's StatusIcon to
 * a small add-on icon. Visibility targets, keyed by the converter parameter, show or hide the
 * download and work-indicator elements. An object target builds a translated status line from
 * DeviceStatus, DeviceFamily and InfoText. StatusIcon is read for every target, so the item must
 * carry that property.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using VelleVan.Consts;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCConfigDeviceToAdditionalResourceConverter : SiCTileResourceConverterBase
    {
        #region IValueConverter Members
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            SiCSelectionListItemAutoModel selectionItem = value as SiCSelectionListItemAutoModel;
            if (selectionItem == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // The cast assumes the StatusIcon property holds an SiEDeviceStatusIcon value. This
            // value drives the icon, download and work-indicator branches below.
            VelleVan.Consts.SiEDeviceStatusIcon statusIcon = (VelleVan.Consts.SiEDeviceStatusIcon)selectionItem.GetProperty("StatusIcon");

            if (targetType == typeof(Brush))
            {
                ImageBrush brush = null;
                // Only Question, ExclamnationYellow, OK, ExclamnationRed and Busy get an icon, and
                // each uses the 80-size key, for example OK gives IDI_Addon_OK80. NONE, Downlad
                // and any value without a case, such as Busy2, return a null brush.
                switch (statusIcon)
                {
                    case SiEDeviceStatusIcon.NONE:
                        break;
                    case SiEDeviceStatusIcon.Question:
                        brush = FindImageBrush("IDI_Addon_Question80");
                        break;
                    case SiEDeviceStatusIcon.ExclamnationYellow:
                        brush = FindImageBrush("IDI_Addon_ExclamnationYellow80");
                        break;
                    case SiEDeviceStatusIcon.OK:
                        brush = FindImageBrush("IDI_Addon_OK80");
                        break;
                    case SiEDeviceStatusIcon.ExclamnationRed:
                        brush = FindImageBrush("IDI_Addon_ExclamnationRed80");
                        break;
                    case SiEDeviceStatusIcon.Downlad:
                        break;
                    // COUNT returns null directly rather than falling through, which gives the
                    // same null result as the no-icon cases.
                    case SiEDeviceStatusIcon.COUNT:
                        return null;
                    case SiEDeviceStatusIcon.Busy:
                        brush = FindImageBrush("IDI_Addon_Busy80");
                        break;
                }
                return brush;
            }

            if (targetType == typeof(ImageSource))
            {
                ImageSource iSource = null;

                // This uses the same mapping as the Brush branch, but looks up ImageSource
                // resources under the same keys.
                switch (statusIcon)
                {
                    case SiEDeviceStatusIcon.NONE:
                        break;
                    case SiEDeviceStatusIcon.Question:
                        iSource = FindImageSource("IDI_Addon_Question80");
                        break;
                    case SiEDeviceStatusIcon.ExclamnationYellow:
                        iSource = FindImageSource("IDI_Addon_ExclamnationYellow80");
                        break;
                    case SiEDeviceStatusIcon.OK:
                        iSource = FindImageSource("IDI_Addon_OK80");
                        break;
                    case SiEDeviceStatusIcon.ExclamnationRed:
                        iSource = FindImageSource("IDI_Addon_ExclamnationRed80");
                        break;
                    case SiEDeviceStatusIcon.Downlad:
                        break;
                    case SiEDeviceStatusIcon.COUNT:
                        return null;
                    case SiEDeviceStatusIcon.Busy:
                        iSource = FindImageSource("IDI_Addon_Busy80");
                        break;
                }
                return iSource;

            }
            // Downlad and Busy2 produce no icon above; their states are exposed here instead. A
            // null parameter leaves the binding unset. An unrecognised parameter falls through the
            // later checks and also ends unset.
            if (targetType == typeof(Visibility))
            {
                if (parameter == null)
                {
                    return DependencyProperty.UnsetValue;
                }
                // The parameter is compared by value with a string. The download element is
                // visible only while the icon state is Downlad, and collapsed otherwise.
                if (parameter.Equals("Download"))
                {
                    if (statusIcon.Equals(SiEDeviceStatusIcon.Downlad))
                    {
                        return Visibility.Visible;
                    }
                    return Visibility.Collapsed;
                }
                // The work indicator is visible only for Busy2, which the icon branches do not map
                // to an image.
                if (parameter.Equals("WorkindicatorState"))
                {
                    if (statusIcon.Equals(SiEDeviceStatusIcon.Busy2))
                    {
                        return Visibility.Visible;
                    }
                    return Visibility.Collapsed;
                }
            }
            // The object target produces the status text. DeviceStatus and DeviceFamily are read
            // only here, so items bound for images need not carry them.
            if (targetType == typeof(object))
            {
                VelleVan.Consts.SiEDeviceStatus deviceStatus = (VelleVan.Consts.SiEDeviceStatus)selectionItem.GetProperty("DeviceStatus");
                string retOnlineStatus = string.Empty;
                VelleVan.Consts.SiEDeviceFamily devFamily = (VelleVan.Consts.SiEDeviceFamily)selectionItem.GetProperty("DeviceFamily");

                // Only updateCalFiles uses a device-family prefix in its key. For example, family
                // MC gives IDS_Mill_updateCalFiles, CCS gives IDS_Aquire_updateCalFiles, TC gives
                // IDS_Furnace_updateCalFiles, and any other family gives IDS_updateCalFiles.
                if (deviceStatus.Equals(SiEDeviceStatus.updateCalFiles))
                {
                    switch (devFamily)
                    {
                        case SiEDeviceFamily.MC:
                            retOnlineStatus = SiCLanguageManager.TranslateString("IDS_Mill_" + deviceStatus, "");
                            break;
                        case SiEDeviceFamily.CCS:
                            retOnlineStatus = SiCLanguageManager.TranslateString("IDS_Aquire_" + deviceStatus, "");
                            break;
                        case SiEDeviceFamily.TC:
                            retOnlineStatus = SiCLanguageManager.TranslateString("IDS_Furnace_" + deviceStatus, "");
                            break;
                        case SiEDeviceFamily.NONE:
                        case SiEDeviceFamily.PrimusRR:
                        default:
                            retOnlineStatus = SiCLanguageManager.TranslateString("IDS_" + deviceStatus, "");
                            break;
                    }
                }
                else if (!deviceStatus.Equals(SiEDeviceStatus.NONE))
                {
                    // Every other status except NONE is translated under IDS_ plus its enum name.
                    // NONE keeps the empty string.
                    retOnlineStatus = SiCLanguageManager.TranslateString("IDS_" + deviceStatus, "");
                }

                // InfoText is read as a string. A value of any other type becomes null and is
                // ignored.
                string retAdditionalText = selectionItem.GetProperty("InfoText") as string;

                // The info text is only ever attached to a non-empty status. If the translation is
                // null or empty, the result is an empty string even when InfoText has content.
                if ((retOnlineStatus != null) && (retOnlineStatus.Length > 0))
                {
                    if ((retAdditionalText != null) && (!retAdditionalText.Equals(string.Empty)) && (!retAdditionalText.Equals(" ")))
                    {
                        retOnlineStatus = String.Format("{0}{1}{2}{3}", retOnlineStatus, " (", retAdditionalText, ")");
                    }
                    return retOnlineStatus;
                }
                else
                {
                    return String.Empty;
                }
            }

            return DependencyProperty.UnsetValue;
        }
        #endregion

    }
     
}
