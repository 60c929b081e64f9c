/*
 * Maps a device-type enum value to a translated display name for WPF bindings. The class is its
 * own markup extension, so XAML can use it inline without a resource entry. Convert picks a
 * language-manager key for each known device type and returns the translated string. Any other
 * input gives DependencyProperty.UnsetValue, and the reverse direction never produces a value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Collections.Generic;

using FenraNo.Manager;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    /// <summary>
    /// Defines the <see cref="SiCDeviceToResourceConverterExtension" />
    /// </summary>
    public class SiCDeviceToResourceConverterExtension : MarkupExtension, IValueConverter
    {
        #region IValueConverter Member

        /// <summary>
        /// Provides the value
        /// </summary>
        /// <param name="serviceProvider">The <see cref="IServiceProvider"/></param>
        /// <returns>The <see cref="object"/></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning the instance itself is what lets the converter be written directly as the
            // Converter of a binding in XAML.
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
            // UnsetValue is the default so that non-device input, and device types with no case
            // below, make the binding use its FallbackValue or the target's default instead of
            // showing text.
            object result = DependencyProperty.UnsetValue;

            // The type test also rejects null, because `is` is false for a null reference.
            if (value is SiEDeviceType)
            {
                switch ((SiEDeviceType)value)
                {
                    case SiEDeviceType.eDT_DMU:
                        result = SiCLanguageManager.TranslateString("IDS_DMU");
                        break;
                    // These three device types share one key, so all three show the same name.
                    case SiEDeviceType.eDT_MC_XL:
                    case SiEDeviceType.eDT_Explorer:
                    case SiEDeviceType.eDT_MCXL_Bio:
                        result = SiCLanguageManager.TranslateString("IDS_MCXL");
                        break;
                    case SiEDeviceType.eDT_MCXL_HE:
                        result = SiCLanguageManager.TranslateString("IDS_MCXL_HE");
                        break;
                    case SiEDeviceType.eDT_MCXL_VA:
                        result = SiCLanguageManager.TranslateString("IDS_MCXL_VA");
                        break;
                    case SiEDeviceType.eDT_MCXL_VX:
                        result = SiCLanguageManager.TranslateString("IDS_MCXL_VX");
                        break;
                    case SiEDeviceType.eDT_MC_XL_2:
                        result = SiCLanguageManager.TranslateString("IDS_MC_XL2");
                        break;
                    case SiEDeviceType.eDT_PC_P17:
                        result = SiCLanguageManager.TranslateString("IDS_PC_P17");
                        break;
                    // Only the types listed in this switch get a name; any other value leaves
                    // result as UnsetValue.
                    case SiEDeviceType.eDT_GenericMachine:
                        result = SiCLanguageManager.TranslateString("IDS_GenericMachines");
                        break;
                }
            }

            // The result is either a translated string or UnsetValue, never an empty string.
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
            // Returning UnsetValue here means a two-way binding writes nothing back to its source.
            Object result = DependencyProperty.UnsetValue;
            return result;
        }
        #endregion
    }
}
