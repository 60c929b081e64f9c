/*
 * Translates a device type or device group enum value into a localized label through
 * SiCLanguageManager.TranslateString. ProvideValue returns the instance so it can be declared
 * inline in XAML. Convert first classifies the value as a group or a type and then switches over
 * the members it knows. Unlisted members and all other inputs leave the result as
 * DependencyProperty.UnsetValue. ConvertBack never produces a value.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

using SiCAMManagedStructures;
using VelleVan.Consts;

using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{

    public class SiCDeviceToResourceConverterExtension : MarkupExtension, IValueConverter 
    {
        public SiCDeviceToResourceConverterExtension( )
        {

        }

        public override object ProvideValue( IServiceProvider serviceProvider )
        {
            return this;
        }

        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            object result = DependencyProperty.UnsetValue;

            // Once past the type check below, exactly one of these flags is set; the flag selects
            // which switch runs.
            bool bDeviceGroupList = false;
            bool bDeviceTypeList = false;

            if (value is SiEDeviceGroupType) {
                bDeviceGroupList = true;
            } else if (value is SiEDeviceType) {
                bDeviceTypeList = true;
            } else {
                // Null and every other type are rejected here, including a plain integer holding
                // an enum's underlying value.
                return DependencyProperty.UnsetValue;
            }

            // A "ToImageBrush" parameter skips both switches and so always yields UnsetValue. Any
            // other parameter, including null, produces text.
            if (parameter?.ToString() != "ToImageBrush")
            {
                if (bDeviceTypeList)
                {
                    SiEDeviceType deviceType = (SiEDeviceType)value;
                    switch (deviceType)
                    {
                        // The catch-all type maps to an empty string rather than UnsetValue, so
                        // the bound element shows nothing instead of its fallback.
                        case SiEDeviceType.DT_MCXL_All: result = string.Empty;  break;
                        // The three first-generation variants share the IDS_MCXL key, while 108HE
                        // and the GEN2 variants below each have their own key.
                        case SiEDeviceType.DT_MCXL_HE: result = SiCLanguageManager.TranslateString("IDS_MCXL"); break;
                        case SiEDeviceType.DT_MCXL_VA: result = SiCLanguageManager.TranslateString("IDS_MCXL"); break;
                        case SiEDeviceType.DT_MCXL_VX: result = SiCLanguageManager.TranslateString("IDS_MCXL"); break;
                        case SiEDeviceType.DT_MCXL108HE: result = SiCLanguageManager.TranslateString("IDS_MCXL_HE");break;
                        case SiEDeviceType.MCXL_VA_GEN2: result = SiCLanguageManager.TranslateString("IDS_MCXL_VA"); break;
                        case SiEDeviceType.MCXL_VX_GEN2: result = SiCLanguageManager.TranslateString("IDS_MCXL_VX"); break;
                        case SiEDeviceType.DT_MCXL_DMUEasyRent: result = SiCLanguageManager.TranslateString("IDS_DMU"); break;
                        case SiEDeviceType.GenericMachine: result = SiCLanguageManager.TranslateString("IDS_GenericMachines"); break;
                        case SiEDeviceType.DT_MC_XL_2: result = SiCLanguageManager.TranslateString("IDS_MC_XL2"); break;
                        case SiEDeviceType.DT_PC_P17: result = SiCLanguageManager.TranslateString("IDS_PC_P17"); break;
                        // Device types not named in this switch keep UnsetValue.
                        case SiEDeviceType.DT_Unknown: result = SiCLanguageManager.TranslateString("IDS_Unknown"); break;
                    }
                }
                else if (bDeviceGroupList)
                {
                    SiEDeviceGroupType deviceGroupType = (SiEDeviceGroupType)value;
                    switch (deviceGroupType)
                    {
                        // None gives an empty string. The group labels reuse the resource keys of
                        // the matching device types above; for example, eMachine and DT_MCXL_HE
                        // both give the IDS_MCXL text.
                        case SiEDeviceGroupType.None: result = string.Empty; break;
                        case SiEDeviceGroupType.eMachine: result = SiCLanguageManager.TranslateString("IDS_MCXL"); break;
                        case SiEDeviceGroupType.eDMUMachine: result = SiCLanguageManager.TranslateString("IDS_DMU"); break;
                        case SiEDeviceGroupType.eGenericMachines: result = SiCLanguageManager.TranslateString("IDS_GenericMachines"); break;
                        case SiEDeviceGroupType.eMC_XL2: result = SiCLanguageManager.TranslateString("IDS_MC_XL2"); break;
                        case SiEDeviceGroupType.ePC_P17 : result = SiCLanguageManager.TranslateString("IDS_PC_P17"); break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Should never get called
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            object result = DependencyProperty.UnsetValue;
            return result;
        }
    }
}
