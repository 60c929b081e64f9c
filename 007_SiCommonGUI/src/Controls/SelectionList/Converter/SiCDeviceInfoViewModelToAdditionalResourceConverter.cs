/*
 * Maps a device info view model's status to the small overlay of its tile. It supplies the
 * 80-suffixed add-on icons as a brush or image source, visibility for the download and busy
 * elements, and a translated status text for an object target. The icon and visibility rules match
 * the MCXL additional-resource converter, but the text is built differently, with the info text in
 * parentheses. Any unmatched value, target or parameter returns DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using FenraNo.Manager;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCDeviceInfoViewModelToAdditionalResourceConverter : SiCViewModelTileResourceConverterBase
    {
        //#################################################################################################################
        #region IValueConverter


        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return DependencyProperty.UnsetValue;


            // Any other value type yields UnsetValue.
            SiCommonGUI.ViewModel.Data.SiCDeviceInfoViewModel? item = value as SiCommonGUI.ViewModel.Data.SiCDeviceInfoViewModel;
            if (item == null)
                return DependencyProperty.UnsetValue;

            SiEDeviceStatusIcon iconStatusCode = item.StatusIcon;

            // Icon_None, Icon_Download, Icon_InfoText and unlisted values leave returnValue null,
            // the same result that Icon_Nothing returns directly.
            if (targetType == typeof(System.Windows.Media.Brush))
            {
                System.Windows.Media.ImageBrush? returnValue = null;
                switch (iconStatusCode)
                {
                    case SiEDeviceStatusIcon.Icon_None: break;
                    case SiEDeviceStatusIcon.Icon_Question: returnValue = FindImageBrush("IDI_Addon_Question80"); break;
                    case SiEDeviceStatusIcon.Icon_OK: returnValue = FindImageBrush("IDI_Addon_OK80"); break;
                    case SiEDeviceStatusIcon.Icon_AttentionYellow: returnValue = FindImageBrush("IDI_Addon_ExclamnationYellow80"); break;
                    case SiEDeviceStatusIcon.Icon_AttentionRed: returnValue = FindImageBrush("IDI_Addon_ExclamnationRed80"); break;
                    case SiEDeviceStatusIcon.Icon_Download: break;
                    case SiEDeviceStatusIcon.Icon_InfoText: break;
                    case SiEDeviceStatusIcon.Icon_Nothing: return null;
                    case SiEDeviceStatusIcon.Icon_Busy: returnValue = FindImageBrush("IDI_Addon_Busy80"); break;
                }
                return returnValue;
            }
            // Same keys as the brush branch, returned as an ImageSource.
            if (targetType == typeof(System.Windows.Media.ImageSource))
            {
                System.Windows.Media.ImageSource? returnValue = null;
                switch (iconStatusCode)
                {
                    case SiEDeviceStatusIcon.Icon_None: break;
                    case SiEDeviceStatusIcon.Icon_Question: returnValue = FindImageSource("IDI_Addon_Question80"); break;
                    case SiEDeviceStatusIcon.Icon_OK: returnValue = FindImageSource("IDI_Addon_OK80"); break;
                    case SiEDeviceStatusIcon.Icon_AttentionYellow: returnValue = FindImageSource("IDI_Addon_ExclamnationYellow80"); break;
                    case SiEDeviceStatusIcon.Icon_AttentionRed: returnValue = FindImageSource("IDI_Addon_ExclamnationRed80"); break;
                    case SiEDeviceStatusIcon.Icon_Download: break;
                    case SiEDeviceStatusIcon.Icon_InfoText: break;
                    case SiEDeviceStatusIcon.Icon_Nothing: return null;
                    case SiEDeviceStatusIcon.Icon_Busy: returnValue = FindImageSource("IDI_Addon_Busy80"); break;
                }
                return returnValue;
            }
            if (targetType.Equals(typeof(Visibility)))
            {
                // Visibility elements are told apart by their parameter; with none there is
                // nothing to decide.
                if (parameter == null)
                    return DependencyProperty.UnsetValue;

                if (parameter.Equals("Download"))
                {
                    if (iconStatusCode.Equals(SiEDeviceStatusIcon.Icon_Download))
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }
                }
                // A parameter other than these two leaves the block. The object check below cannot
                // match a Visibility target, so this ends in UnsetValue.
                if (parameter.Equals("WorkindicatorState"))
                {
                    if (iconStatusCode.Equals(SiEDeviceStatusIcon.Icon_Busy))
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }
                }
            }
            // Matches only a target type of exactly object; a string target is not handled here
            // and ends in UnsetValue.
            if (targetType == typeof(object))
            {
                SiEDeviceStatus l_Status = item.Status;

                // The key is "IDS_" plus the status enum name; for example, a status named X looks
                // up "IDS_X".
                string? infoText = SiCLanguageManager.TranslateString("IDS_" + l_Status.ToString(), "");
                string? infoText2 = item.InfoText;

                // Without a translated caption the info text is dropped and an empty string is
                // returned, so info text never appears on its own.
                if (infoText != null && infoText.Length > 0)
                {
                    // Null, empty and a single space count as no info text. Otherwise a caption
                    // "Busy" with info "50%" gives "Busy (50%)".
                    if (infoText2 != null && infoText2 != string.Empty && infoText2 != " ")
                    {
                        infoText = infoText + " (" + infoText2 + ")";
                        return infoText;
                    }
                    else
                    {
                        return infoText;
                    }
                }
                return string.Empty;
            }
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
