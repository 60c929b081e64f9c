/*
 * Turns a SiSDialogInfo into a fresh dialog configuration object and back again. Text input
 * dialogs get a SiCDialogTextInputConfiguration, and every other type gets the base
 * SiCDialogConfiguration. Convert neither calls Init nor Update on the new object.
 */
using VelleVan.Consts;
using System;
using System.Globalization;
using System.Windows.Data;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Konvertiert SiSDialogInfo in SiCDialogConfiguration und vice versa
    /// </summary>
    public class SiCDialogConfigurationConverter : IValueConverter
    {
        /// <summary>
        /// Konvertierung vom Datenmodell in das ViewModel
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var itemInfo = value as SiSDialogInfo;
            SiCDialogConfiguration configuration = null;
            // Anything that is not a SiSDialogInfo, including null, yields null.
            if (itemInfo != null)
            {
                switch (itemInfo.m_eDialogType)
                {
                    case SiEDialogType.eSiTextInputDialog:
                    {
                        configuration = new SiCDialogTextInputConfiguration();
                        break;
                    }
                    default:
                    {
                        configuration = new SiCDialogConfiguration();
                        break;
                    }
                }
            }

            return configuration;
        }

        /// <summary>
        /// ItemInfo is only set by SiCDialogConfiguration.Update, so a configuration straight from
        /// Convert converts back to null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var configuration = value as SiCDialogConfiguration;
            SiSDialogInfo itemInfo = null;
            if (configuration != null)
            {
                itemInfo = configuration.ItemInfo;
            }

            return itemInfo;
        }
    }
}
