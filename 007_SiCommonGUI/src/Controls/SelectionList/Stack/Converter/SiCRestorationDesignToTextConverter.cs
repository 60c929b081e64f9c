/*
 * Combines a restoration type and a design mode from a two-value multi-binding into one translated
 * label. Both values are turned into strings and parsed as enum names. Telescoping crowns and most
 * bridge modes get dedicated keys. Every other restoration type uses "IDS_" followed by the type's
 * text. Input that isn't exactly two parseable values gives DependencyProperty.UnsetValue, and the
 * reverse conversion throws.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

using FenraNo.Manager;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    /// <summary>
    /// Defines the <see cref="SiCRestorationDesignToTextConverter" />
    /// </summary>
    public class SiCRestorationDesignToTextConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Provides the value
        /// </summary>
        /// <param name="serviceProvider">The <see cref="IServiceProvider"/></param>
        /// <returns>The <see cref="object"/></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning the instance lets XAML use the class inline as a multi-binding converter.
            return this;
        }

        /// <summary>
        /// The Convert
        /// </summary>
        /// <param name="values">The values<see cref="object[]"/></param>
        /// <param name="targetType">The targetType<see cref="Type"/></param>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <param name="culture">The culture<see cref="System.Globalization.CultureInfo"/></param>
        /// <returns>The <see cref="object"/></returns>
        public object Convert(object[] values, Type targetType,
                          object parameter, System.Globalization.CultureInfo culture)
        {
            // UnsetValue is kept unless both inputs are present and parse as their enums.
            object result = DependencyProperty.UnsetValue;

            // The count must be exactly two; a multi-binding with one or three children always
            // yields UnsetValue.
            if (values != null && values.Length == 2)
            {
                EInterfaceRestorationType eInterfaceRestorationType;
                EInterfaceRestorationDesignMode eInterfaceRestorationDesignMode;

                // An unresolved child binding arrives as DependencyProperty.UnsetValue. Its text
                // contains braces and a dot, so it can't parse as an enum name and the result
                // stays UnsetValue.
                string sRestorationType = values[0].ToString();
                string sDesignMode = values[1].ToString();

                // Enum.TryParse here is case-sensitive. It also accepts numeric strings, even when
                // no member has that value.
                if (Enum.TryParse(sRestorationType, out eInterfaceRestorationType) && 
                    Enum.TryParse(sDesignMode, out eInterfaceRestorationDesignMode))
                {
                    string restorationDesign;

                    // Only this type/mode pair is handled for crowns; a crown in any other mode
                    // takes the generic branch below.
                    if (eInterfaceRestorationType == EInterfaceRestorationType.eIRT_Crown &&
                        eInterfaceRestorationDesignMode == EInterfaceRestorationDesignMode.eIRDM_TelescopingPrimaryCap)
                    {
                        restorationDesign = "IDS_eIRT_Telescope";
                    }
                    else if (eInterfaceRestorationType == EInterfaceRestorationType.eIRT_Bridge)
                    {
                        // For bridges, each listed design mode picks its own key, and any other
                        // mode falls to the default bridge key.
                        switch (eInterfaceRestorationDesignMode)
                        {
                            case EInterfaceRestorationDesignMode.eIRDM_ImplantBridge:
                                restorationDesign = "IDS_eIRT_ImplantBridge";
                                break;
                            // The same telescoping mode gives a different key here than for a
                            // crown: IDS_eIRT_TelescopBridge instead of IDS_eIRT_Telescope.
                            case EInterfaceRestorationDesignMode.eIRDM_TelescopingPrimaryCap:
                                restorationDesign = "IDS_eIRT_TelescopBridge";
                                break;
                            case EInterfaceRestorationDesignMode.eIRDM_TrayExtOpenChannels:
                                restorationDesign = "IDS_eRCT_SurgicalGuide";
                                break;
                            case EInterfaceRestorationDesignMode.eIRDM_InterDent:
                                restorationDesign = "IDS_eIRT_DrillTemplate";
                                break;
                            case EInterfaceRestorationDesignMode.eIRDM_ImplantBridgeTinyGingiva:
                                restorationDesign = "IDS_eIRT_GingivaBridge";
                                break;
                            case EInterfaceRestorationDesignMode.eIRDM_UniversalBars:
                                restorationDesign = "IDS_eIRT_BarBridge";
                                break;
                            // Any bridge mode not listed above ends up here.
                            default:
                                restorationDesign = "IDS_eIRT_Bridge";
                                break;
                        }
                    }
                    else
                    {
                        // The key is built from the raw input text, not from the parsed enum. For
                        // example, a boxed eIRT_Crown in a non-telescope mode becomes
                        // "IDS_eIRT_Crown", while an input string of "1" would become "IDS_1".
                        restorationDesign = "IDS_" + sRestorationType;
                    }

                    // The translated text replaces UnsetValue only when both values parsed.
                    result = SiCLanguageManager.TranslateString(restorationDesign, null);
                }
            }

            return result;
        }

        /// <summary>
        /// The ConvertBack
        /// </summary>
        /// <param name="value">The value<see cref="object"/></param>
        /// <param name="targetTypes">The targetTypes<see cref="Type[]"/></param>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <param name="culture">The culture<see cref="System.Globalization.CultureInfo"/></param>
        /// <returns>The <see cref="object[]"/></returns>
        public object[] ConvertBack(object value, Type[] targetTypes,
                           object parameter, System.Globalization.CultureInfo culture)
        {
            // The pair can't be recovered from the label, because several pairs share one key; for
            // example, every unlisted bridge mode gives IDS_eIRT_Bridge.
            throw new NotSupportedException();
        }

    }
}
