/*
 * Builds the detail view of a device tile from one selection-list item, choosing by the binding's
 * target type. StatusIcon maps to large add-on icons and to the download and work-indicator
 * visibilities. GetReturnText combines the translated DeviceStatus with InfoText into the status
 * line, and it drives both string targets and the status bubble's visibility. The list targets
 * filter the item's BaudRatesList and ComPortsList down to their enabled entries, returning new
 * lists.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Windows;
using System.Windows.Media;
using VelleVan.Consts;
using System.Collections.Generic;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCDeviceDetailToAdditionalMCLResourceConverter : SiCTileResourceConverterBase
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

            // The cast assumes StatusIcon holds an SiEDeviceStatusIcon value. It is read for every
            // target, including the list and text targets that do not use it.
            VelleVan.Consts.SiEDeviceStatusIcon devicestatusIcon = (VelleVan.Consts.SiEDeviceStatusIcon)selectionItem.GetProperty("StatusIcon");

            // Icons here use the 420-size keys, for example OK gives IDI_Addon_OK420. NONE,
            // Downlad and any value without a case, such as Busy2, return null.
            if (targetType == typeof(Brush))
            {
                ImageBrush brush = null;

                switch (devicestatusIcon)
                {
                    case SiEDeviceStatusIcon.NONE:
                        break;
                    case SiEDeviceStatusIcon.Question:
                        brush = FindImageBrush("IDI_Addon_Question420");
                        break;
                    case SiEDeviceStatusIcon.ExclamnationYellow:
                        brush = FindImageBrush("IDI_Addon_ExclamnationYellow420");
                        break;
                    case SiEDeviceStatusIcon.OK:
                        brush = FindImageBrush("IDI_Addon_OK420");
                        break;
                    case SiEDeviceStatusIcon.ExclamnationRed:
                        brush = FindImageBrush("IDI_Addon_ExclamnationRed420");
                        break;
                    case SiEDeviceStatusIcon.Downlad:
                        break;
                    case SiEDeviceStatusIcon.COUNT:
                        // COUNT returns null immediately, matching the no-icon result.
                        return null;
                    case SiEDeviceStatusIcon.Busy:
                        brush = FindImageBrush("IDI_Addon_Busy420");
                        break;
                }
                return brush;
            }

            if (targetType == typeof(ImageSource))
            {
                ImageSource iSource = null;
                // This uses the same mapping as the Brush branch, applied to ImageSource
                // resources.
                switch (devicestatusIcon)
                {
                    case SiEDeviceStatusIcon.NONE:
                        break;
                    case SiEDeviceStatusIcon.Question:
                        iSource = FindImageSource("IDI_Addon_Question420");
                        break;
                    case SiEDeviceStatusIcon.ExclamnationYellow:
                        iSource = FindImageSource("IDI_Addon_ExclamnationYellow420");
                        break;
                    case SiEDeviceStatusIcon.OK:
                        iSource = FindImageSource("IDI_Addon_OK420");
                        break;
                    case SiEDeviceStatusIcon.ExclamnationRed:
                        iSource = FindImageSource("IDI_Addon_ExclamnationRed420");
                        break;
                    case SiEDeviceStatusIcon.Downlad:
                        break;
                    case SiEDeviceStatusIcon.COUNT:
                        return null;
                    case SiEDeviceStatusIcon.Busy:
                        iSource = FindImageSource("IDI_Addon_Busy420");
                        break;
                }
                return iSource;
            }

            // A null parameter leaves the binding unset. An unrecognised parameter falls through
            // the remaining type checks, none of which match Visibility, so it also ends unset.
            if (targetType == typeof(Visibility))
            {
                if (parameter == null)
                {
                    return DependencyProperty.UnsetValue;
                }
                else
                {
                    if (parameter.Equals("Download"))
                    {
                        if (devicestatusIcon.Equals(SiEDeviceStatusIcon.Downlad))
                        {
                            return Visibility.Visible;
                        }
                        return Visibility.Collapsed;
                    }
                    if (parameter.Equals("WorkindicatorState"))
                    {
                        if (devicestatusIcon.Equals(SiEDeviceStatusIcon.Busy2))
                        {
                            return Visibility.Visible;
                        }
                        return Visibility.Collapsed;
                    }
                    // The bubble uses Hidden rather than Collapsed, so it keeps its layout space
                    // while empty.
                    if (parameter.Equals("StatusBubble"))
                    {
                        string retString = GetReturnText(selectionItem);
                        // The bubble needs more than one character. With an empty status and info
                        // text "x", GetReturnText gives " x", length 2, so the bubble is visible.
                        // An empty result is hidden.
                        if (retString.Length > 1)
                        {
                            return Visibility.Visible;
                        }
                        else
                            return Visibility.Hidden;
                    }
                }
            }


            if (targetType == typeof(string))
            {
                return GetReturnText(selectionItem);
            }
            // The parameter chooses which list is projected to plain values. If the parameter is
            // unrecognised or the source list is missing, the later List checks do not match this
            // target type, so the result is unset.
            if (targetType == typeof(System.Collections.IEnumerable))
            {
                if (parameter == null)
                {
                    return DependencyProperty.UnsetValue;
                }
                if (parameter.Equals("Baudrate"))
                {
                    List<SiSBaudRateDescItem> baudRateList = (selectionItem.GetProperty("BaudRatesList") as List<SiSBaudRateDescItem>);
                    if (baudRateList != null)
                    {
                        List<uint> returnList = new List<uint>();
                        foreach (var item in baudRateList)
                        {
                            // Only entries whose nullable isEnabled is true are kept; null and
                            // false are both skipped. The source list is not changed.
                            if (item.isEnabled.HasValue && item.isEnabled.Value == true)
                            {
                                returnList.Add(item.m_uiBaudRate);
                            }
                        }
                        return returnList;
                    }
                }
                // The Port list is filtered the same way, but yields the port names as strings.
                if (parameter.Equals("Port"))
                {
                    List<SiSComPortDescItem> comPorts = (selectionItem.GetProperty("ComPortsList") as List<SiSComPortDescItem>);
                    if (comPorts != null)
                    {
                        List<string> returnList = new List<string>();
                        foreach (var item in comPorts)
                        {
                            if (item.isEnabled.HasValue && item.isEnabled.Value == true)
                            {
                                returnList.Add(item.m_sComPort);
                            }
                        }
                        return returnList;
                    }
                }
            }

            // This target returns the full enabled port entries rather than their names. A missing
            // port list leaves the binding unset.
            if (targetType == typeof(List<SiSComPortDescItem>))
            {
                List<SiSComPortDescItem> comPorts = (selectionItem.GetProperty("ComPortsList") as List<SiSComPortDescItem>);
                if (comPorts == null)
                {
                    return DependencyProperty.UnsetValue;
                }
                List<SiSComPortDescItem> returnList = new List<SiSComPortDescItem>();
                foreach (var item in comPorts)
                {
                    if (item.isEnabled.HasValue && item.isEnabled.Value == true)
                    {
                        returnList.Add(item);
                    }
                }
                return returnList;
            }

            // The result list is built before the null check. When BaudRatesList is missing, it is
            // discarded and the binding ends unset.
            if (targetType == typeof(List<SiSBaudRateDescItem>))
            {
                List<SiSBaudRateDescItem> baudRateList = (selectionItem.GetProperty("BaudRatesList") as List<SiSBaudRateDescItem>);
                List<SiSBaudRateDescItem> returnList = new List<SiSBaudRateDescItem>();
                if (baudRateList != null)
                {
                    foreach (var item in baudRateList)
                    {
                        if (item.isEnabled.HasValue && item.isEnabled.Value == true)
                        {
                            returnList.Add(item);
                        }
                    }
                    return returnList;
                }
            }

            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Composes the status line from the item's translated DeviceStatus and its InfoText. Both
        /// the string target and the StatusBubble visibility test use it, so the bubble appears
        /// exactly when this text is longer than one character.
        /// </summary>
        private string GetReturnText(SiCSelectionListItemAutoModel item)
        {
            string retAdditionalText = item.GetProperty("InfoText") as string;

            VelleVan.Consts.SiEDeviceStatus deviceStatus = (VelleVan.Consts.SiEDeviceStatus)item.GetProperty("DeviceStatus");
            string retOnlineStatus = string.Empty;
            // NONE adds no status text. Any other status is translated under IDS_<status>, and a
            // null translation is turned into an empty string so the formatting below never sees
            // null.
            if (!deviceStatus.Equals(SiEDeviceStatus.NONE))
            {
                retOnlineStatus = SiCLanguageManager.TranslateString("IDS_" + deviceStatus, "");
                if (retOnlineStatus == null)
                {
                    retOnlineStatus = string.Empty;
                }
            }

            if (!VelleVan.Consts.SiSStringTemplates.IsIgnore(retAdditionalText))
            {
                retOnlineStatus = String.Format("{0}{1}{2}", retOnlineStatus, " ", retAdditionalText);
            }
            return retOnlineStatus; 
        }
        #endregion
    }
     
}
