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
    /// Converts selectionlist printing settings to a text.
    /// </summary>
    public class SiCPrinterSettingsToTextConverter : MarkupExtension, IValueConverter
    {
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
        /// Possible values: VelleVan.Consts.SiEPrintingMode, VelleVan.Consts.SiEPrinterPixelSize, SiSCAMManufacturer or SiSCAMMaterial
        /// </param>
		/// <param name="targetType">The type to convert to.</param>
		/// <param name="parameter">Not used.</param>
		/// <param name="culture">The culture in which to convert.</param>
		/// <returns>A string for the value. Returns unset value if the conversion is not possible.</returns>
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Unknown value types and null give the unset value.
            Object retVal = DependencyProperty.UnsetValue;

            if (value is SiEPrintingMode)
            {
                String printingMode = String.Empty;
                // A printing mode without a case, such as eNotDefined, gives an empty string
                // rather than the unset value.
                switch ((SiEPrintingMode)value)
                {
                    case SiEPrintingMode.eStandardStepwise:
                        printingMode = SiCLanguageManager.TranslateString("IDS_e3DPM_StandardStepwise", "");
                        break;
                    case SiEPrintingMode.eFastStepwise:
                        printingMode = SiCLanguageManager.TranslateString("IDS_e3DPM_FastStepwise", "");
                        break;
                    case SiEPrintingMode.eContinuous:
                        printingMode = SiCLanguageManager.TranslateString("IDS_e3DPM_Continuous", "");
                        break;
                }
                
                retVal = printingMode;
            }
            else if (value is SiEPrinterPixelSize)
            {
                String pixelSize = String.Empty;
                // Pixel sizes are fixed texts that are not translated. Sizes without a case give
                // an empty string.
                switch ((SiEPrinterPixelSize)value)
                {
                    case SiEPrinterPixelSize.eSPS30um:
                        pixelSize = "30 μm";
                        break;
                    case SiEPrinterPixelSize.eSPS50um:
                        pixelSize = "50 μm";
                        break;
                    case SiEPrinterPixelSize.eSPS70um:
                        pixelSize = "70 μm";
                        break;                 
                }

                retVal = pixelSize;
            }
            else if(value is SiSCAMManufacturer)
            {
                retVal = ((SiSCAMManufacturer)value).ManufacturerName;
            }
            else if(value is SiSCAMMaterial)
            {
                retVal = ((SiSCAMMaterial)value).MaterialName;
            }
            return retVal;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            Object retVal = DependencyProperty.UnsetValue;
            return retVal;
        }
    }
}
