/*
 * Turns a list of device-type items into one translated machine name, judged only by the first
 * item's device type. Like the single-value device converter, it is its own markup extension and
 * maps device types to language-manager keys. It differs in what comes out when there is no match.
 * Null, a non-list value or an empty list give DependencyProperty.UnsetValue. A non-empty list
 * always gives a string, which is empty when the type has no name.
 */
using VelleVan.Consts;
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    /// <summary>
    /// Defines the <see cref="SiCMachineTypeListToMachineConverterExtension" />
    /// </summary>
    public class SiCMachineTypeListToMachineConverterExtension : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Provides the value
        /// </summary>
        /// <param name="serviceProvider">The <see cref="IServiceProvider"/></param>
        /// <returns>The <see cref="object"/></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning the instance lets XAML use the class inline as a binding converter.
            return this;
        }

        /// <summary>
        /// The Convert
        /// </summary>
        /// <param name="value">The value<see cref="object"/></param>
        /// <param name="targetType">The targetType<see cref="Type"/></param>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <param name="culture">The culture<see cref="System.Globalization.CultureInfo"/></param>
        /// <returns>The <see cref="object"/></returns>
        public object Convert(object value, Type targetType,
                          object parameter, System.Globalization.CultureInfo culture)
        {
            // UnsetValue stays the result only when the input isn't a usable, non-empty list.
            object result = DependencyProperty.UnsetValue;

            if (value != null)
            {
                // The `as` cast accepts a List of SiSDeviceTypeItem or a subclass of it. Any other
                // collection type, such as an array, yields null and the result stays UnsetValue.
                List<SiSDeviceTypeItem> pList = value as List<SiSDeviceTypeItem>;
                // The Count check makes pList[0] below valid; an empty list falls through to
                // UnsetValue.
                if (pList != null && pList.Count > 0)
                {
                    // Only the first entry counts. For example, a list holding a DMU item followed
                    // by an MC XL item shows the DMU name.
                    SiEDeviceType eDeviceType = pList[0].m_eDeviceType;
                    // Starting from String.Empty means types with no name show blank text instead
                    // of falling back to a binding default.
                    string sMachine = String.Empty;
                    switch (eDeviceType)
                    {
                        case SiEDeviceType.eDT_MC_XL:
                        case SiEDeviceType.eDT_Explorer:
                        case SiEDeviceType.eDT_MCXL_Bio:
                            sMachine = SiCLanguageManager.TranslateString("IDS_MCXL");
                            break;
                        case SiEDeviceType.eDT_MCXL_HE:
                            sMachine = SiCLanguageManager.TranslateString("IDS_MCXL_HE");
                            break;
                        case SiEDeviceType.eDT_MCXL_VA:
                            sMachine = SiCLanguageManager.TranslateString("IDS_MCXL_VA");
                            break;
                        case SiEDeviceType.eDT_MCXL_VX:
                            sMachine = SiCLanguageManager.TranslateString("IDS_MCXL_VX");
                            break;
                        case SiEDeviceType.eDT_DMU:
                            sMachine = SiCLanguageManager.TranslateString("IDS_DMU");
                            break;
                        case SiEDeviceType.eDT_MC_XL_2:
                            sMachine = SiCLanguageManager.TranslateString("IDS_MC_XL2");
                            break;
                        // PC1_4 and S40 deliberately keep the empty string, which is the same
                        // outcome as a type with no case at all.
                        case SiEDeviceType.eDT_PC1_4:
                            break;
                        case SiEDeviceType.eDT_S40:
                            break;
                        case SiEDeviceType.eDT_PC_P17:
                            sMachine = SiCLanguageManager.TranslateString("IDS_PC_P17");
                            break;
                        case SiEDeviceType.eDT_GenericMachine:
                            sMachine = SiCLanguageManager.TranslateString("IDS_GenericMachines");
                            break;
                    }

                    // This is set even when sMachine is still empty. That differs from the
                    // single-value device converter, which keeps UnsetValue for unmatched types.
                    result = sMachine;
                }
            }

            return result;
        }

        /// <summary>
        /// The ConvertBack
        /// </summary>
        /// <param name="value">The value<see cref="object"/></param>
        /// <param name="targetType">The targetType<see cref="Type"/></param>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <param name="culture">The culture<see cref="System.Globalization.CultureInfo"/></param>
        /// <returns>The <see cref="object"/></returns>
        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // UnsetValue tells a two-way binding to leave its source unchanged.
            Object result = DependencyProperty.UnsetValue;
            return result;
        }
    }
}
