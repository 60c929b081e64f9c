/*
 * Maps a list of device type items to one localized machine label, judged only by the first item's
 * device type; later items are ignored. ProvideValue returns the instance for inline use in XAML,
 * and ConvertBack never yields a value.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Collections.Generic;

using VelleVan.Consts;

using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    public class SiCMachineTypeListToMachineConverterExtension : MarkupExtension, IValueConverter 
    {
        public SiCMachineTypeListToMachineConverterExtension( ) 
        {

        }

        public override object ProvideValue( IServiceProvider serviceProvider )
        {
            return this;
        }

        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture ) 
        {
            object result = DependencyProperty.UnsetValue;

            if (value != null)  
            {
                // The as-cast accepts only List<SiSDeviceTypeItem> or a subclass; other collection
                // types fall to the else branch and return UnsetValue.
                List<SiSDeviceTypeItem> deviceList = value as List<SiSDeviceTypeItem>;
                if (deviceList != null)
                {
                    // An empty list keeps UnsetValue rather than giving an empty string.
                    if (deviceList.Count > 0)
                    {
                        // Example: a list whose first item is MCXL_VA_GEN2 yields the IDS_MCXL_VA
                        // text, whatever the later items hold.
                        SiEDeviceType deviceType = deviceList[0].m_eDeviceType;

                        string resource = string.Empty;
                        // Types not listed here, such as DT_MCXL_All and DT_Unknown, give an empty
                        // string: resource starts empty and is assigned to result unconditionally.
                        // SiCDeviceToResourceConverterExtension instead returns UnsetValue for
                        // unlisted types and translates DT_Unknown.
                        switch (deviceType)
                        {
                            case SiEDeviceType.DT_MCXL_HE:
                            case SiEDeviceType.DT_MCXL_VA:
                            case SiEDeviceType.DT_MCXL_VX: resource = SiCLanguageManager.TranslateString("IDS_MCXL"); break;
                            case SiEDeviceType.DT_MCXL108HE: resource = SiCLanguageManager.TranslateString("IDS_MCXL_HE"); break;
                            case SiEDeviceType.MCXL_VA_GEN2: resource = SiCLanguageManager.TranslateString("IDS_MCXL_VA"); break;
                            case SiEDeviceType.MCXL_VX_GEN2: resource = SiCLanguageManager.TranslateString("IDS_MCXL_VX"); break;
                            case SiEDeviceType.DT_MCXL_DMUEasyRent: resource = SiCLanguageManager.TranslateString("IDS_DMU"); break;
                            case SiEDeviceType.GenericMachine: resource = SiCLanguageManager.TranslateString("IDS_GenericMachines"); break;
                            case SiEDeviceType.DT_MC_XL_2: resource = SiCLanguageManager.TranslateString("IDS_MC_XL2"); break;
                            case SiEDeviceType.DT_PC_P17: resource = SiCLanguageManager.TranslateString("IDS_PC_P17"); break;
                        }
                        result = resource;
                    }
                }
                else return result;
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
