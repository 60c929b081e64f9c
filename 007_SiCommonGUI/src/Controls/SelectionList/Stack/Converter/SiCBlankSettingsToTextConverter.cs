using SiCAMManagedStructures;
using VelleVan.Consts;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    /// <summary>
    /// Converts selectionlist blank settings to a text.
    /// </summary>
    public class SiCBlankSettingsToTextConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// One shared device converter turns device and device group enums into their display text.
        /// </summary>
        private static SiCDeviceToResourceConverterExtension _deviceConverter = new SiCDeviceToResourceConverterExtension();

        /// <summary>
		/// Provides this converter as its own value.
		/// </summary>
		/// <param name="serviceProvider">GUI service provider.</param>
		/// <returns>This converter.</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
		/// Converts a value to a text representing it.
		/// </summary>
		/// <param name="value">The value to convert.
        /// Possible values: VelleVan.Consts.SiEDeviceType, SiCAMManagedStructures.SiEDeviceGroupType, SiSCAMManufacturer, SiSCAMMaterial, SiSCAMProcessingMode, SiSCAMBlank, SiSCAMColor or float
        /// </param>
		/// <param name="targetType">The type to convert to.</param>
		/// <param name="parameter">Not used.</param>
		/// <param name="culture">The culture in which to convert.</param>
		/// <returns>A string for the value. Returns unset value if the conversion is not possible.</returns>
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            Object retVal = DependencyProperty.UnsetValue;

            if (value is SiEDeviceType)
            {
                // Device types and device groups are both converted by the device converter, so
                // their texts match the other stack views.
                retVal = _deviceConverter.Convert((SiEDeviceType)value, typeof(String), null, null);
            }
            else if (value is SiEDeviceGroupType)
            {
                retVal = _deviceConverter.Convert((SiEDeviceGroupType)value, typeof(String), null, null);
            }
            else if(value is SiSCAMManufacturer)
            {
                retVal = ((SiSCAMManufacturer)value).ManufacturerName;
            }
            else if (value is SiSCAMMaterial)
            {
                retVal = ((SiSCAMMaterial)value).MaterialName;
            }
            else if (value is SiSCAMProcessingMode)
            {
                switch (((SiSCAMProcessingMode)value).ProcessingMode)
                {
                    case SiEProcessingMode.eGrinding:
                        retVal = SiCLanguageManager.TranslateString("IDS_ePM_Grinding", "");
                        break;
                    case SiEProcessingMode.eShaping:
                        retVal = SiCLanguageManager.TranslateString("IDS_ePM_Shaping", "");
                        break;
                    case SiEProcessingMode.ePrinting:
                        retVal = SiCLanguageManager.TranslateString("IDS_ePM_Printing", "");
                        break;
                    // Any processing mode not listed here, including ones added later, is shown
                    // with the "None" text.
                    default:
                        retVal = SiCLanguageManager.TranslateString("IDS_ePM_None", "");
                        break;
                }
            }
            else if (value is SiSCAMBlank)
            {
                retVal = ((SiSCAMBlank)value).BlankName;
            }
            else if (value is SiSCAMColor)
            {
                retVal = ((SiSCAMColor)value).ColorName;
            }
            else if (value is float)
            {
                // Floats are formatted with the current thread culture, not with the culture
                // argument passed in by the binding.
                retVal = ((float)value).ToString(CultureInfo.CurrentCulture);
            }

            // Any value type not handled above, including null, gives the unset value.
            return retVal;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            Object retVal = DependencyProperty.UnsetValue;
            return retVal;
        }
    }
}
