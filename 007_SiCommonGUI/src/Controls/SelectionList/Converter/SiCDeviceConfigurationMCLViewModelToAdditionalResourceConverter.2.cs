/*
 * Provides the status-related resources for a device-configuration tile backed by a
 * SiCDeviceConfigurationMCLViewModel. StatusIcon selects a badge image for Brush and ImageSource
 * targets. Together with the parameter, it also sets the visibility of the download and
 * work-indicator elements. String targets and the StatusBubble check share GetReturnText, which
 * joins the translated DeviceStatus text with the view model's InfoText. Collection targets get
 * only the enabled entries of BaudRatesList or ComPortsList: plain values for IEnumerable,
 * descriptor items for the typed List targets. Anything unmatched returns
 * DependencyProperty.UnsetValue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using VelleVan.Consts;
using FenraNo.Manager;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCDeviceConfigurationMCLViewModelToAdditionalResourceConverter : SiCViewModelTileResourceConverterBase
    {
        #region IValueConverter

        #region Methods

        public override Object Convert(Object           value,
                                       Type             targetType, 
                                       Object           parameter, 
                                       CultureInfo      culture)
        {
            // Init return value
            Object returnValue = System.Windows.DependencyProperty.UnsetValue;

            // Destructure incoming value
            if (value == null) return returnValue;
            SiCDeviceConfigurationMCLViewModel item = value as SiCDeviceConfigurationMCLViewModel;
            if (item == null) return returnValue;

            // Look up data
            SiEDeviceStatusIcon status = item.StatusIcon;

            // Retrieve resource for xlator data type
            if (targetType == typeof(System.Windows.Media.Brush))
            {
                // Invalid, WorkIndicator and unlisted states such as Download leave the brush
                // null, so no badge is set. The WorkIndicator state is shown through the
                // Visibility branch with "WorkindicatorState".
                System.Windows.Media.ImageBrush imgBrush = null;
                switch (status)
                {
                    case VelleVan.Consts.SiEDeviceStatusIcon.Invalid:
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Unknown:
                        imgBrush = FindImageBrush("IDI_Addon_Question420");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Valid:
                        imgBrush = FindImageBrush("IDI_Addon_OK420");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Warning:
                        imgBrush = FindImageBrush("IDI_Addon_ExclamnationYellow420");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Error:
                        imgBrush = FindImageBrush("IDI_Addon_ExclamnationRed420");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.WorkIndicator:
                        break;
                    case SiEDeviceStatusIcon.Ignore:
                        // Returns null at once, which is the same result the break cases give,
                        // since returnValue would be the null brush.
                        return null;
                    case VelleVan.Consts.SiEDeviceStatusIcon.BusyIndicator:
                        imgBrush = FindImageBrush("IDI_Addon_Busy420");
                        break;
                    default:
                        break;
                }
                returnValue = imgBrush;
            }
            else if (targetType == typeof(System.Windows.Media.ImageSource))
            {
                // Same mapping as the Brush branch, resolved through FindImageSource; the two
                // switches must keep the same keys.
                System.Windows.Media.ImageSource imgSource = null;
                switch (status)
                {
                    case VelleVan.Consts.SiEDeviceStatusIcon.Invalid:
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Unknown:
                        imgSource = FindImageSource("IDI_Addon_Question420");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Valid:
                        imgSource = FindImageSource("IDI_Addon_OK420");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Warning:
                        imgSource = FindImageSource("IDI_Addon_ExclamnationYellow420");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.Error:
                        imgSource = FindImageSource("IDI_Addon_ExclamnationRed420");
                        break;
                    case VelleVan.Consts.SiEDeviceStatusIcon.WorkIndicator:
                        break;
                    case SiEDeviceStatusIcon.Ignore:
                        return null;
                    case VelleVan.Consts.SiEDeviceStatusIcon.BusyIndicator:
                        imgSource = FindImageSource("IDI_Addon_Busy420");
                        break;
                    default:
                        break;
                }
                returnValue = imgSource;
            }
            else if (targetType == typeof(System.Windows.Visibility))
            {
                // A null or unknown parameter returns UnsetValue rather than a visibility.
                if (parameter != null)
                {
                    if (parameter.Equals("Download"))
                    {
                        // Only the Download status icon shows the download element; every other
                        // status collapses it.
                        if (status.Equals(VelleVan.Consts.SiEDeviceStatusIcon.Download))
                        {
                            return System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            return System.Windows.Visibility.Collapsed;
                        }
                    }
                    else if (parameter.Equals("WorkindicatorState"))
                    {
                        // Visible only for the WorkIndicator status icon.
                        if (status.Equals(VelleVan.Consts.SiEDeviceStatusIcon.WorkIndicator))
                        {
                            return System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            return System.Windows.Visibility.Collapsed;
                        }
                    }
                    else if (parameter.Equals("StatusBubble"))
                    {
                        // The test is Length > 1 because GetReturnText puts a space before
                        // InfoText. For example, Invalid status with InfoText "x" gives " x",
                        // length 2, so the bubble is Visible; Invalid status with flagged InfoText
                        // gives "", which is Hidden. Hidden keeps the bubble's layout space,
                        // unlike Collapsed.
                        if (GetReturnText(item).Length > 1)
                        {
                            return System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            return System.Windows.Visibility.Hidden;
                        }
                    }
                }
            }
            else if (targetType == typeof(System.String))
            {
                // Every parameter gives the same combined status text.
                return GetReturnText(item);
            }
            else if (targetType == typeof(System.Collections.IEnumerable))
            {
                // IEnumerable targets get plain values: uint baud rates for "Baudrate" and port
                // name strings for "Port". A null list or any other parameter returns UnsetValue.
                if (parameter != null && parameter.Equals("Baudrate"))
                {
                    List<VelleVan.Consts.SiSBaudRateDescItem> baudrateList = item.BaudRatesList;
                    if (baudrateList != null)
                    {
                        // A new list is built on each call, so the view model's list is never
                        // modified.
                        List<uint> onlyEnabledList = new List<uint>();

                        foreach (VelleVan.Consts.SiSBaudRateDescItem baudrate in baudrateList)
                        {
                            // An entry counts only when isEnabled has a value and that value is
                            // true; null counts as disabled. For example, flags true, null, false
                            // keep only the first entry.
                            if (baudrate.isEnabled.HasValue && baudrate.isEnabled.Value)
                            {
                                onlyEnabledList.Add(baudrate.m_uiBaudRate);
                            }
                        }
                        return onlyEnabledList;
                    }
                }
                else if (parameter != null && parameter.Equals("Port"))
                {
                    List<VelleVan.Consts.SiSComPortDescItem> portList = item.ComPortsList;
                    if (portList != null)
                    {
                        // Port names use the same enabled rule as the baud rates above.
                        List<String> onlyEnabledList = new List<String>();

                        foreach (VelleVan.Consts.SiSComPortDescItem port in portList)
                        {
                            if (port.isEnabled.HasValue && port.isEnabled.Value)
                            {
                                onlyEnabledList.Add(port.m_sComPort);
                            }
                        }
                        return onlyEnabledList;
                    }
                }
            }
            else if (targetType == typeof(List<VelleVan.Consts.SiSComPortDescItem>))
            {
                // Typed List targets get the descriptor items themselves, filtered by the same
                // isEnabled rule; a null ComPortsList returns UnsetValue.
                List<VelleVan.Consts.SiSComPortDescItem> portList = item.ComPortsList;
                if (portList != null)
                {
                    List<VelleVan.Consts.SiSComPortDescItem> onlyEnabledList = new List<VelleVan.Consts.SiSComPortDescItem>();

                    foreach (VelleVan.Consts.SiSComPortDescItem port in portList)
                    {
                        if (port.isEnabled.HasValue && port.isEnabled.Value)
                        {
                            onlyEnabledList.Add(port);
                        }
                    }
                    return onlyEnabledList;
                }
            }
            else if (targetType == typeof(List<VelleVan.Consts.SiSBaudRateDescItem>))
            {
                List<VelleVan.Consts.SiSBaudRateDescItem> baudrateList = item.BaudRatesList;
                // Created before the null check, but returned only when BaudRatesList is not null;
                // otherwise the result is UnsetValue.
                List<VelleVan.Consts.SiSBaudRateDescItem> onlyEnabledList = new List<VelleVan.Consts.SiSBaudRateDescItem>();

                if (baudrateList != null)
                { 
                    foreach (VelleVan.Consts.SiSBaudRateDescItem baudrate in baudrateList)
                    {
                        if (baudrate.isEnabled.HasValue && baudrate.isEnabled.Value)
                        {
                            onlyEnabledList.Add(baudrate);
                        }
                    }
                    return onlyEnabledList;
                }
            }
            // Return
            return returnValue;
        }

        /// <summary>
        /// Builds the text for the status bubble and for String targets. The translated
        /// "IDS_&lt;DeviceStatus&gt;" text comes first unless the status is Invalid, followed by a
        /// space and InfoText unless IsIgnore flags it.
        /// </summary>
        private String GetReturnText(SiCDeviceConfigurationMCLViewModel item)
        {
            VelleVan.Consts.SiEDeviceStatus status = item.DeviceStatus;
            String infoText = item.InfoText;

            // Starts empty, so an Invalid status adds nothing and the result can be just the
            // space-prefixed InfoText.
            String statusText = String.Empty;

            // check if device info text should be replaced by any default value
            if (!status.Equals(SiEDeviceStatus.Invalid))
            {
                // translate specific worst ResultState
                statusText = SiCLanguageManager.TranslateString("IDS_" + status, "");
                // Guards the concatenation below against a null translation.
                if (statusText == null)
                {
                    statusText = String.Empty;
                }
            }

            // A flagged InfoText leaves just the status text, or an empty string when the status
            // is Invalid.
            if (!SiSStringTemplates.IsIgnore(infoText))
            {
                // The space is always inserted, even when statusText is empty. For example, status
                // text "S" with info "I" gives "S I", and an Invalid status gives " I".
                statusText = String.Format("{0}{1}{2}", statusText, " ", infoText);
            }
            return statusText;
        }
        #endregion
        #endregion
    }
}
