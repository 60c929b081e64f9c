using FenraNo.Manager;
using System;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Turns a device type into a translated configuration caption.
    /// </summary>
    public class SiCFurnaceDeviceTypeToResourceConverter : SiCTileResourceConverterBase
    {
        /// <summary>
        /// Convert a given device type to the specific configuration text
        /// </summary>
        /// <param name="value">Value to convert</param>
        /// <param name="targetType">The target type</param>
        /// <param name="parameter">Not used</param>
        /// <param name="culture">Not used</param>
        /// <returns>Converted value</returns>
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a SiEDeviceType gives an empty string, not UnsetValue.
            String retVal = String.Empty;

            if (value is VelleVan.Consts.SiEDeviceType)
            {
                // Only the classic sinter furnace uses the furnace text; every other device type
                // gets the mill text.
                if ((VelleVan.Consts.SiEDeviceType)value == VelleVan.Consts.SiEDeviceType.ClassicSinterFurnace)
                {
                    // IDS_FurnanceConfig
                    retVal = SiCLanguageManager.TranslateString("IDS_FurnanceConfig", "");
                }
                else
                {
                    retVal = SiCLanguageManager.TranslateString("IDS_MillConfig", "");
                }
            }

            return retVal;
        }
    }
}
