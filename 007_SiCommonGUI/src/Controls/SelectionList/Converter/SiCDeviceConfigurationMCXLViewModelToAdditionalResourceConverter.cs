/*
 * Maps an MCXL device configuration view model's status to the add-on overlay of its tile. It
 * supplies a 420-suffixed status icon as a brush or image source, visibility for the download,
 * busy and status-bubble elements, and the status text. The string target and the "StatusBubble"
 * visibility both call GetReturnText, so the bubble is visible exactly when the text it would show
 * is longer than one character. Any other target type, a null or non-matching value, or an
 * unrecognised Visibility parameter ends in DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using VelleVan.Consts;
using FenraNo.Manager;
using SiCommonGUI.ViewModel.Data;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCDeviceConfigurationMCXLViewModelToAdditionalResourceConverter : SiCViewModelTileResourceConverterBase
    {
        //#################################################################################################################
        #region IValueConverter


        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value or any value other than this view model yields UnsetValue, so WPF uses
            // the binding's fallback instead of a converted result.
            if (value == null)
                return DependencyProperty.UnsetValue;


            SiCommonGUI.ViewModel.Data.SiCDeviceConfigurationMCXLViewModel? item = value as SiCommonGUI.ViewModel.Data.SiCDeviceConfigurationMCXLViewModel;
            if (item == null)
                return DependencyProperty.UnsetValue;

            SiEDeviceStatusIcon iconStatusCode = item.StatusIcon;

            // Icon_None, Icon_Download, Icon_InfoText and any value not listed leave returnValue
            // null, which gives the same null result as the explicit Icon_Nothing return.
            if (targetType == typeof(System.Windows.Media.Brush))
            {
                System.Windows.Media.ImageBrush? returnValue = null;
                switch (iconStatusCode)
                {
                    case SiEDeviceStatusIcon.Icon_None: break;
                    case SiEDeviceStatusIcon.Icon_Question: returnValue = FindImageBrush("IDI_Addon_Question420"); break;
                    case SiEDeviceStatusIcon.Icon_OK: returnValue = FindImageBrush("IDI_Addon_OK420"); break;
                    case SiEDeviceStatusIcon.Icon_AttentionYellow: returnValue = FindImageBrush("IDI_Addon_ExclamnationYellow420"); break;
                    case SiEDeviceStatusIcon.Icon_AttentionRed: returnValue = FindImageBrush("IDI_Addon_ExclamnationRed420"); break;
                    case SiEDeviceStatusIcon.Icon_Download: break;
                    case SiEDeviceStatusIcon.Icon_InfoText: break;
                    case SiEDeviceStatusIcon.Icon_Nothing: return null;
                    case SiEDeviceStatusIcon.Icon_Busy: returnValue = FindImageBrush("IDI_Addon_Busy420"); break;
                }
                return returnValue;
            }
            // Same key mapping as the brush branch, returned as an ImageSource.
            if (targetType == typeof(System.Windows.Media.ImageSource))
            {
                System.Windows.Media.ImageSource? returnValue = null;
                switch (iconStatusCode)
                {
                    case SiEDeviceStatusIcon.Icon_None: break;
                    case SiEDeviceStatusIcon.Icon_Question: returnValue = FindImageSource("IDI_Addon_Question420"); break;
                    case SiEDeviceStatusIcon.Icon_OK: returnValue = FindImageSource("IDI_Addon_OK420"); break;
                    case SiEDeviceStatusIcon.Icon_AttentionYellow: returnValue = FindImageSource("IDI_Addon_ExclamnationYellow420"); break;
                    case SiEDeviceStatusIcon.Icon_AttentionRed: returnValue = FindImageSource("IDI_Addon_ExclamnationRed420"); break;
                    case SiEDeviceStatusIcon.Icon_Download: break;
                    case SiEDeviceStatusIcon.Icon_InfoText: break;
                    case SiEDeviceStatusIcon.Icon_Nothing: return null;
                    case SiEDeviceStatusIcon.Icon_Busy: returnValue = FindImageSource("IDI_Addon_Busy420"); break;
                }
                return returnValue;
            }

            if (targetType == typeof(Visibility))
            {
                // Each visibility element passes its own parameter; a null one gets UnsetValue.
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

                // Hidden, unlike Collapsed, keeps the bubble's layout space. A one-character text
                // still counts as empty here. An unrecognised parameter leaves this block and,
                // since the target is not string, ends in UnsetValue.
                if (parameter.Equals("StatusBubble"))
                {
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

            // Returns the same text that the status bubble visibility is based on.
            if (targetType == typeof(string))
            {
                return GetReturnText(item);
            }
            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Builds the status text from a translated status caption followed by the info text. For
        /// MCLOperationError it looks up a family-specific key; for example, a milling device gives
        /// "IDS_Mill_MCLOperationError". Families not listed fall back to the plain "IDS_" prefix.
        /// </summary>
        private String GetReturnText(SiCommonGUI.ViewModel.Data.SiCDeviceConfigurationMCXLViewModel item)
        {
            SiEDeviceStatus l_DeviceStatus = item.DeviceStatus;
            String? l_InfoText = item.InfoText;
            String returnString = String.Empty;

            SiEDeviceFamily l_DeviceFamily = item.DeviceFamily;
            if (l_DeviceStatus.Equals(SiEDeviceStatus.MCLOperationError))
            {
                switch (l_DeviceFamily)
                {
                    case SiEDeviceFamily.Milling:
                        returnString = SiCLanguageManager.TranslateString("IDS_Mill_" + l_DeviceStatus.ToString(), "");
                        break;
                    case SiEDeviceFamily.Acquisition:
                        returnString = SiCLanguageManager.TranslateString("IDS_Aquire_" + l_DeviceStatus.ToString(), "");
                        break;
                    case SiEDeviceFamily.Furnace:
                        returnString = SiCLanguageManager.TranslateString("IDS_Furnace_" + l_DeviceStatus.ToString(), "");
                        break;
                    default:
                        returnString = SiCLanguageManager.TranslateString("IDS_" + l_DeviceStatus.ToString(), "");
                        break;
                }
            }
            else
            {
                // Equal produces no caption, so only the info text, if any, remains. Every other
                // status uses "IDS_" plus its enum name.
                if (!l_DeviceStatus.Equals(SiEDeviceStatus.Equal))
                {
                    returnString = SiCLanguageManager.TranslateString("IDS_" + l_DeviceStatus.ToString(), "");
                }
            }

            // Keeps the result non-null even if TranslateString gives null, so the caller can read
            // Length.
            returnString = returnString ?? String.Empty;

            // With an empty caption the result starts with the separating space; for example, info
            // text "Updating" becomes " Updating". IsIgnore decides whether the info text is
            // appended at all.
            if (!SiSStringTemplates.IsIgnore(l_InfoText))
            {
                returnString = $"{returnString}{" "}{l_InfoText}";
            }

            return returnString;
        }
        #endregion
    }
}
