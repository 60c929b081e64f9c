/*
 * Maps a device-info view model to whatever a tile binding asks for, choosing the result by the
 * binding's target type. Brush and ImageSource targets get a status picture chosen from the status
 * icon. Visibility targets get the state of one of three named indicators. Object targets get a
 * translated status text built from device status, device family and info text. Pictures are
 * looked up through FindImageBrush and FindImageSource from the base converter. A null or wrongly
 * typed value, or an unsupported target type, yields DependencyProperty.UnsetValue.
 */
namespace SiCommonGUI.Controls.SelectionList.Converter {
    using VelleVan.Consts;
    using SiCommonGUI.ViewModel.Data;
    using FenraNo.Manager;
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Converter for SiCConfigDeviceInfoViewModel zu Ressource.
    /// </summary>
    public class SiCConfigDeviceInfoViewModelToAdditionalResourceConverter: SiCViewModelTileResourceConverterBase {
        #region Methods

        /// <summary>
        /// Die Ressource anhand des ViewModel Parameter und Zielwert bestimmen.
        /// </summary>
        /// <param name="value">Wert aus der Datenquelle.</param>
        /// <param name="targetType">Typ auf den konvertiert werden soll.</param>
        /// <param name="parameter">Converter parameter: "Download", "WorkindicatorState" oder "StatusPath".</param>
        /// <param name="culture">Culture info.</param>
        /// <returns>Ressource</returns>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Returning UnsetValue instead of null lets the binding fall back to its FallbackValue
            // or the property default.
            if (value == null)
                return DependencyProperty.UnsetValue;

            // The as-cast gives null for any other type, so that case falls into the same
            // UnsetValue return below.
            var viewModel = value as SiCConfigDeviceInfoViewModel;

            if (viewModel == null)
                return DependencyProperty.UnsetValue;

            // The icon is read once and drives the brush, image source and visibility branches.
            SiEDeviceStatusIcon icon = viewModel.StatusIcon;

            // The comparison is exact, so a target declared as a Brush subclass such as ImageBrush
            // does not enter this branch.
            if (targetType == typeof(Brush)) {
                ImageBrush image = null;
                // NoIcon, None, CircleRight, CircleLeft and any unlisted value leave image null,
                // so no picture is shown; Error00 returns null directly with the same effect.
                switch (icon) {
                    case SiEDeviceStatusIcon.NoIcon:
                    case SiEDeviceStatusIcon.None:
                        break;
                    case SiEDeviceStatusIcon.Question:
                        image = this.FindImageBrush("IDI_Addon_Question80");
                        break;
                    case SiEDeviceStatusIcon.Success:
                        image = this.FindImageBrush("IDI_Addon_OK80");
                        break;
                    case SiEDeviceStatusIcon.Warning:
                        image = this.FindImageBrush("IDI_Addon_ExclamnationYellow80");
                        break;
                    case SiEDeviceStatusIcon.Error:
                        image = this.FindImageBrush("IDI_Addon_ExclamnationRed80");
                        break;
                    case SiEDeviceStatusIcon.CircleRight:
                    case SiEDeviceStatusIcon.CircleLeft:
                        break;
                    case SiEDeviceStatusIcon.Error00:
                        return null;
                    case SiEDeviceStatusIcon.Working:
                        image = this.FindImageBrush("IDI_Addon_Busy80");
                        break;
                    default:
                        break;
                }

                return image;
            } else if (targetType == typeof(System.Windows.Media.ImageSource)) {
                ImageSource image = null;
                switch (icon) {
                    case SiEDeviceStatusIcon.NoIcon:
                    case SiEDeviceStatusIcon.None:
                        break;
                    case SiEDeviceStatusIcon.Question:
                        image = this.FindImageSource("IDI_Addon_Question80");
                        break;
                    case SiEDeviceStatusIcon.Success:
                        image = this.FindImageSource("IDI_Addon_OK80");
                        break;
                    case SiEDeviceStatusIcon.Warning:
                        image = this.FindImageSource("IDI_Addon_ExclamnationYellow80");
                        break;
                    case SiEDeviceStatusIcon.Error:
                        image = this.FindImageSource("IDI_Addon_ExclamnationRed80");
                        break;
                    case SiEDeviceStatusIcon.CircleRight:
                    case SiEDeviceStatusIcon.CircleLeft:
                    break;
                    case SiEDeviceStatusIcon.Error00:
                        return null;
                    case SiEDeviceStatusIcon.Working:
                        image = this.FindImageSource("IDI_Addon_Busy80");
                        break;
                    default:
                        break;
                }

                return image;
            } else if (targetType == typeof(Visibility)) {
                // A converter parameter must be set for Visibility targets, because Equals is
                // called on it before any check.
                if (parameter.Equals("Download")) {
                    // The download indicator is visible only for CircleLeft and collapsed for
                    // every other icon.
                    if (icon.Equals(SiEDeviceStatusIcon.CircleLeft)) {
                        return Visibility.Visible;
                    } else {
                        return Visibility.Collapsed;
                    }
                }
                if (parameter.Equals("WorkindicatorState")) {
                    // The work indicator is visible only for CircleRight.
                    if (icon.Equals(SiEDeviceStatusIcon.CircleRight)) {
                        return Visibility.Visible;
                    } else {
                        return Visibility.Collapsed;
                    }
                }
                if (parameter.Equals("StatusPath")) {
                    // The status path is shown for Warning, Error and Working and collapsed for
                    // every other icon.
                    switch (icon) {
                        case SiEDeviceStatusIcon.Warning:
                        case SiEDeviceStatusIcon.Error:
                            return Visibility.Visible;
                        case SiEDeviceStatusIcon.Working:
                            return Visibility.Visible;
                    }
                    return Visibility.Collapsed;
                }
                // A parameter matching none of the three names gives UnsetValue.
                return DependencyProperty.UnsetValue;
            } else if (targetType == typeof(object)) {
                SiEDeviceStatus deviceStatus = viewModel.DeviceStatus;
                string deviceStatusText = string.Empty;
                SiEDeviceFamily family = viewModel.DeviceFamily;
                // Only the Working status gets a family-specific key; for example Mill with
                // Working builds "IDS_Mill_Working", while Robot and any unlisted family build
                // "IDS_Working".
                if (deviceStatus == SiEDeviceStatus.Working) {
                    switch (family) {
                        case SiEDeviceFamily.Mill:
                            deviceStatusText = SiCLanguageManager.TranslateString("IDS_Mill_" + deviceStatus, "");
                            break;
                        case SiEDeviceFamily.TiSpray:
                            deviceStatusText = SiCLanguageManager.TranslateString("IDS_Aquire_" + deviceStatus, "");
                            break;
                        case SiEDeviceFamily.FurnaceDental:
                            deviceStatusText = SiCLanguageManager.TranslateString("IDS_Furnace_" + deviceStatus, "");
                            break;
                        default:
                        case SiEDeviceFamily.Robot:
                            deviceStatusText = SiCLanguageManager.TranslateString("IDS_" + deviceStatus, "");
                            break;
                    }
                } else if (deviceStatus != SiEDeviceStatus.IdsNone) {
                    // The key is "IDS_" followed by the enum name of the status.
                    deviceStatusText = SiCLanguageManager.TranslateString("IDS_" + deviceStatus, "");
                }

                string infoText = viewModel.InfoText;
                // A null or empty translation returns an empty string, and the info text is
                // dropped with it.
                if ( deviceStatusText != null && deviceStatusText.Length > 0) {
                    // Info text is appended in parentheses only when it is not null, empty or a
                    // single space; for example "Busy" with "50%" becomes "Busy (50%)".
                    if (infoText != null && infoText != string.Empty && infoText != " ") {
                        deviceStatusText = string.Format("{0}{1}{2}{3}", deviceStatusText, " (", infoText, ")");
                        return deviceStatusText;
                    } else {
                        return deviceStatusText;
                    }
                } else {
                    return string.Empty;
                }
            }

            // Any target type other than Brush, ImageSource, Visibility or object ends here.
            return DependencyProperty.UnsetValue;
        }
        #endregion
    }
}
