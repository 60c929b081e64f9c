/*
 * Turns a device configuration view model into whatever a WPF binding target asks for, choosing by
 * the requested target type. It can return an overlay brush or image for the status icon, a
 * Visibility for a named indicator, a status text, or the enabled baud rates and COM ports. Image
 * lookups go through the base class's FindImageBrush and FindImageSource. The status text comes
 * from GetReturnText, which both the string case and the "StatusBubble" case use. An input or
 * target type that is not handled yields DependencyProperty.UnsetValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCDeviceConfigurationMCLViewModelToAdditionalResourceConverter : SiCViewModelTileResourceConverterBase
    {
        #region Public Methods and Operators

        /// <summary>
        /// The checks run in order and compare types exactly. A Visibility, IEnumerable or list
        /// request whose parameter or data matches nothing falls through the later checks and
        /// reaches the UnsetValue at the end.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return DependencyProperty.UnsetValue;

            // A null value and a value of another type both give UnsetValue, so the binding treats
            // the result as unset.
            var item = value as SiCDeviceConfigurationMCLViewModel;

            if (item == null) return DependencyProperty.UnsetValue;

            SiEDeviceStatusIcon icon = item.StatusIcon;

            if (targetType == typeof (Brush))
            {
                ImageBrush res = null;
                // None, Working and Transfer leave res null, as does any icon value outside these
                // cases, so no overlay is drawn. Working and Transfer are shown instead through
                // the "WorkindicatorState" and "Download" Visibility cases below.
                switch ((int) icon)
                {
                    case (int) SiEDeviceStatusIcon.None:
                        break;
                    case (int) SiEDeviceStatusIcon.Unknown:
                        res = FindImageBrush("IDI_Addon_Question420");
                        break;
                    case (int) SiEDeviceStatusIcon.OK:
                        res = FindImageBrush("IDI_Addon_OK420");
                        break;
                    case (int) SiEDeviceStatusIcon.Warning:
                        res = FindImageBrush("IDI_Addon_ExclamnationYellow420");
                        break;
                    case (int) SiEDeviceStatusIcon.Error:
                        res = FindImageBrush("IDI_Addon_ExclamnationRed420");
                        break;
                    case (int) SiEDeviceStatusIcon.Working:
                        break;
                    case (int) SiEDeviceStatusIcon.Transfer:
                        break;
                    case (int) SiEDeviceStatusIcon.Disabled:
                        // Disabled returns null directly, the same result the empty cases reach
                        // through res.
                        return null;
                    case (int) SiEDeviceStatusIcon.Busy:
                        res = FindImageBrush("IDI_Addon_Busy420");
                        break;
                }
                return res;
            }

            if (targetType == typeof (ImageSource))
            {
                ImageSource res = null;
                // Uses the same resource keys as the brush switch but returns ImageSource objects,
                // for targets such as an image source property.
                switch ((int) icon)
                {
                    case (int) SiEDeviceStatusIcon.None:
                        break;
                    case (int) SiEDeviceStatusIcon.Unknown:
                        res = FindImageSource("IDI_Addon_Question420");
                        break;
                    case (int) SiEDeviceStatusIcon.OK:
                        res = FindImageSource("IDI_Addon_OK420");
                        break;
                    case (int) SiEDeviceStatusIcon.Warning:
                        res = FindImageSource("IDI_Addon_ExclamnationYellow420");
                        break;
                    case (int) SiEDeviceStatusIcon.Error:
                        res = FindImageSource("IDI_Addon_ExclamnationRed420");
                        break;
                    case (int) SiEDeviceStatusIcon.Working:
                        break;
                    case (int) SiEDeviceStatusIcon.Transfer:
                        break;
                    case (int) SiEDeviceStatusIcon.Disabled:
                        return null;
                    case (int) SiEDeviceStatusIcon.Busy:
                        res = FindImageSource("IDI_Addon_Busy420");
                        break;
                }
                return res;
            }

            if (targetType == typeof (Visibility))
            {
                // Each known parameter selects one indicator. A null or unknown parameter returns
                // nothing here and ends as UnsetValue.
                if (parameter != null)
                {
                    if (parameter.Equals("Download"))
                    {
                        if (icon.Equals(SiEDeviceStatusIcon.Transfer))
                        {
                            return Visibility.Visible;
                        }
                        return Visibility.Collapsed;
                    }

                    if (parameter.Equals("WorkindicatorState"))
                    {
                        if (icon.Equals(SiEDeviceStatusIcon.Working))
                        {
                            return Visibility.Visible;
                        }
                        return Visibility.Collapsed;
                    }

                    if (parameter.Equals("StatusBubble"))
                    {
                        string t = GetReturnText(item);
                        // A text of at most one character counts as empty, e.g. "" or a lone
                        // space. Hidden rather than Collapsed keeps the bubble's space in the
                        // layout.
                        if (t.Length > 1)
                        {
                            return Visibility.Visible;
                        }
                        return Visibility.Hidden;
                    }
                }
            }

            if (targetType == typeof (string))
            {
                return GetReturnText(item);
            }

            if (targetType == typeof (IEnumerable))
            {
                // "Baudrate" yields the raw uint rates and "Port" yields the port name strings,
                // for simple item lists.
                if (parameter != null)
                {
                    if (parameter.Equals("Baudrate"))
                    {
                        List<SiSBaudRateDescItem> baudRates = item.BaudRatesList;
                        if (baudRates != null)
                        {
                            var values = new List<uint>();

                            foreach (SiSBaudRateDescItem baudRateItem in baudRates)
                            {
                                // Only items whose isEnabled is true are kept; null is treated the
                                // same as false.
                                if (baudRateItem.isEnabled != null && baudRateItem.isEnabled == true)
                                {
                                    values.Add(baudRateItem.m_uiBaudRate);
                                }
                            }
                            // Three rates with one disabled give two values. An empty source list
                            // gives an empty list, while a null source list falls through to
                            // UnsetValue.
                            return values;
                        }
                    }

                    if (parameter.Equals("Port"))
                    {
                        List<SiSComPortDescItem> comPorts = item.ComPortsList;
                        if (comPorts != null)
                        {
                            var values = new List<string>();

                            foreach (SiSComPortDescItem comPortItem in comPorts)
                            {
                                if (comPortItem.isEnabled != null && comPortItem.isEnabled == true)
                                {
                                    values.Add(comPortItem.m_sComPort);
                                }
                            }
                            return values;
                        }
                    }
                }
            }
            // Unlike the IEnumerable case, this returns whole item objects and needs no parameter.
            if (targetType == typeof (List<SiSComPortDescItem>))
            {
                List<SiSComPortDescItem> comPorts = item.ComPortsList;
                if (comPorts != null)
                {
                    var values = new List<SiSComPortDescItem>();

                    foreach (SiSComPortDescItem comPortItem in comPorts)
                    {
                        if (comPortItem.isEnabled != null && comPortItem.isEnabled == true)
                        {
                            values.Add(comPortItem);
                        }
                    }
                    return values;
                }
            }
            if (targetType == typeof(List<SiSBaudRateDescItem>))
            {
                List<SiSBaudRateDescItem> baudRates = item.BaudRatesList;
                var values = new List<SiSBaudRateDescItem>();
                // A null baud rate list skips the return and ends as UnsetValue, not as the empty
                // list created above.
                if (baudRates != null)                                          
                {
                    foreach (SiSBaudRateDescItem baudRateItem in baudRates)
                    {
                        if (baudRateItem.isEnabled != null && baudRateItem.isEnabled == true)
                        {
                            values.Add(baudRateItem);
                        }
                    }
                    return values;
                }
            }
            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Builds the status text from two parts. The first is the translation of "IDS_" plus the
        /// status name, left out when the status is UNKNOWN. The second is a space and the info
        /// text, left out when IsIgnore rejects it.
        /// </summary>
        private string GetReturnText(SiCDeviceConfigurationMCLViewModel item)
        {
            SiEDeviceStatus status = item.DeviceStatus;
            string inf = item.InfoText;
            String res = string.Empty;
            if (status.Equals(SiEDeviceStatus.UNKNOWN) == false)
            {
                res = SiCLanguageManager.TranslateString("IDS_" + status, "");
                // A null translation becomes empty, so the result is never null and callers can
                // safely read its Length.
                res = res ?? string.Empty;
            }
            if (SiSStringTemplates.IsIgnore(inf) == false)
            {
                // With an UNKNOWN status, the text starts with a space: info text "Ready" gives "
                // Ready".
                res = String.Format("{0}{1}{2}", res, " ", inf);
            }
            return res;
        }

        #endregion
    }
}
