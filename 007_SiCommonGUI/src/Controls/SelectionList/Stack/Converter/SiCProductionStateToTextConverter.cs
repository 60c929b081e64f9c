using SiCAMManagedStructures;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    /// <summary>
	/// Converts production state to text.
	/// </summary>
    public class SiCProductionStateToTextConverter : MarkupExtension, IValueConverter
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
        /// Implements the logic to convert the production state into a text.
        /// </summary>
        /// <param name="value">The production state to convert.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">An additional parameter for the converter.</param>
        /// <param name="culture">The culture in which to convert.</param>
        /// <returns>The converted text</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any state not listed below gives an empty string, never the unset value.
            String retVal = String.Empty;

            SiEProductionState productionState;
            // Parsing the text form accepts the enum value itself, its name, or a numeric string.
            // A number with no matching member parses but matches no case.
            if(value != null && Enum.TryParse<SiEProductionState>(value.ToString(), out productionState))
            {
                switch (productionState)
                {
                    case SiEProductionState.eJobsToStack:
                        retVal = SiCLanguageManager.TranslateString("IDS_eBLT_StackNewJob", "");
                        break;
                    case SiEProductionState.eStackPreviewAvailable:
                    case SiEProductionState.eStackPrintingPreviewAvailable:
                    case SiEProductionState.eCalculatingStackSuccess:
                    case SiEProductionState.eCalculatingStackFailed:
                    case SiEProductionState.eProcessingJobs:
                        // These states are translated with the enum member name as key, for
                        // example "IDS_eProcessingJobs", so renaming a member also changes its
                        // text key.
                        retVal = SiCLanguageManager.TranslateString("IDS_" + productionState, "");
                        break;
                }
            }
            
            return retVal;
        }

        /// <summary>
        /// Not used.
        /// </summary>
        /// <param name="value">Returns nothing.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
