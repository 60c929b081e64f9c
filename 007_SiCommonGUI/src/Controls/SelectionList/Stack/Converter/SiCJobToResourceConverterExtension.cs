using SiCAMManagedStructures;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    /// <summary>
    /// Converts the given job object to a ressource.
    /// </summary>
    public class SiCJobToResourceConverterExtension : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Shared printer settings converter, used below to turn pixel size and printing mode into
        /// text.
        /// </summary>
        private static SiCPrinterSettingsToTextConverter _printerConverter = new SiCPrinterSettingsToTextConverter();
        private static SiCDeviceToResourceConverterExtension _deviceConverter = new SiCDeviceToResourceConverterExtension();

        /// <summary>
        /// .ctor
        /// </summary>
        public SiCJobToResourceConverterExtension()
        { /* Not needed. */ }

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
        /// Implements the logic to convert a job to an image or a text.
        /// </summary>
        /// <param name="value">The value to convert (SiCCAMJobInfoViewModel).</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">An additional parameter for the converter. Possible values: Image, MaterialText, SelectedActiveJobHeader</param>
        /// <param name="culture">The culture in which to convert.</param>
        /// <returns>Returns the ImageBrush or the text for the job. Returns unset value if the input parameter is no job.</returns>
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            Object retVal = DependencyProperty.UnsetValue;

            if (!(value is SiCCAMJobInfoViewModel))
            {
                return DependencyProperty.UnsetValue;
            }

            String param = String.Empty;
            if (parameter != null)
            {
                // The parameter is lower-cased and matched with Contains, so case does not matter,
                // and a parameter containing "image" anywhere selects the image branch before the
                // others are tried.
                param = parameter.ToString()?.ToLower();
            }

            if (String.IsNullOrEmpty(param) || param.Contains("image"))
            {
                SiCCAMJobInfoViewModel jobInfo = (SiCCAMJobInfoViewModel)value;

                // The printer check comes first, so a printer job always gets the printer image
                // even if IsRonde is set.
                if(jobInfo.DeviceType == SiEDeviceGroupType.ePrinter)
                {
                    retVal = SiCResourceHelper.FindImageBrush("IDI_ActiveJobPrinter");
                }
                else if(jobInfo.IsRonde)
                {
                    retVal = SiCResourceHelper.FindImageBrush("IDI_ActiveJobRonde");
                }
                else
                {
                    retVal = SiCResourceHelper.FindImageBrush("IDI_ActiveJobBlock");
                }
            }
            else if (param.Contains("materialtext"))
            {
                SiCCAMJobInfoViewModel jobInfo = (SiCCAMJobInfoViewModel)value;

                String jobInfoText = jobInfo.MaterialName;

                if (jobInfo.IsPrintingJob)
                {
                    // Undefined pixel size and printing mode are left out instead of adding an
                    // empty item between commas.
                    if (jobInfo.PrinterPixelSize != SiEPrinterPixelSize.eNotDefined)
                    {
                        // Example for a printing job: material name, then the pixel size text such
                        // as "50 μm", then the translated printing mode.
                        jobInfoText += ", " + _printerConverter.Convert(jobInfo.PrinterPixelSize, null, null, CultureInfo.CurrentCulture)?.ToString();
                    }
                    
                    if (jobInfo.PrintingMode != SiEPrintingMode.eNotDefined)
                    {
                        jobInfoText += ", " + _printerConverter.Convert(jobInfo.PrintingMode, null, null, CultureInfo.CurrentCulture)?.ToString();
                    }
                }
                else
                {
                    // For milled jobs the blank colour and then the blank name are appended; empty
                    // values are skipped.
                    if (!String.IsNullOrEmpty(jobInfo.BlankColorName))
                    {
                        jobInfoText += ", " + jobInfo.BlankColorName;
                    }
                    if (!String.IsNullOrEmpty(jobInfo.BlankName))
                    {
                        jobInfoText += ", " + jobInfo.BlankName;
                    }
                }

                retVal = jobInfoText;
            }
            else if (param.Contains("selectedactivejobheader"))
            {
                SiCCAMJobInfoViewModel jobInfo = (SiCCAMJobInfoViewModel)value;

                // Result has the form "DisplayName (N Items, device)"; the display name and its
                // trailing space are omitted when empty.
                String jobInfoText = String.Empty;

                if (!String.IsNullOrEmpty(jobInfo.DisplayName))
                {
                    jobInfoText += jobInfo.DisplayName + " ";
                }

                jobInfoText += "(" + jobInfo.PlacedItems.Count.ToString() + " ";
                // The singular item text is used only for exactly one placed item; zero uses the
                // plural text.
                if (jobInfo.PlacedItems.Count == 1)
                {
                    jobInfoText += SiCLanguageManager.TranslateString("IDS_Item", "");
                }
                else
                {
                    jobInfoText += SiCLanguageManager.TranslateString("IDS_Items", "");
                }

                jobInfoText += ", ";

                jobInfoText += _deviceConverter.Convert(jobInfo.DeviceType, typeof(String), null, null) as String;
                jobInfoText += ")";
                retVal = jobInfoText;
            }

            return retVal;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Always the unset value.</returns>
        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            Object retVal = DependencyProperty.UnsetValue;
            return retVal;
        }
    }
}
