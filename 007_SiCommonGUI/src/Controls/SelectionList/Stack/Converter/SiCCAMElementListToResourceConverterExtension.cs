/*
 * Builds a one-line summary string from a SiCStackOrderInfoViewModel for a XAML binding.
 * ProvideValue returns the instance itself, so the class works inline as both markup extension and
 * converter. Convert picks one of two field layouts: one when the order's DeviceGroupTypeEnum
 * equals the ePC_P17 group, another for every other group. It appends each present field in turn
 * and returns DependencyProperty.UnsetValue for any other input or parameter. ConvertBack never
 * produces a value.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter {
    public class SiCCAMElementListToResourceConverterExtension : MarkupExtension, IValueConverter {

        public SiCCAMElementListToResourceConverterExtension() {

        }

        public override object ProvideValue( IServiceProvider serviceProvider ) {
            return this;
        }

        /// <summary>
        /// Static, so every instance uses the same converter; it turns the raw pixel-size and
        /// printing-mode numbers into display text once they are cast to their enum types.
        /// </summary>
        private static SiCPrinterSettingsToTextConverter _printerConverter = new SiCPrinterSettingsToTextConverter();

        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture ) {
            object result = DependencyProperty.UnsetValue;

            // Null and any type other than the stack order view model give UnsetValue, so the
            // binding falls back to its FallbackValue or target default.
            if (value == null || !(value is SiCStackOrderInfoViewModel)) {
                return DependencyProperty.UnsetValue;
            }

            string type = string.Empty;

            if (parameter != null) {
                type = parameter.ToString();
            }

            // Only a null, empty or "Header" parameter produces text; any other parameter leaves
            // result as UnsetValue.
            if (string.IsNullOrEmpty(type) || type.Equals("Header")) {
                SiCStackOrderInfoViewModel si = (SiCStackOrderInfoViewModel)value;
                if (si.DeviceGroupTypeEnum == (int)SiCAMManagedStructures.SiEDeviceGroupType.ePC_P17) {
                    string res = string.Empty;

                    // A value of 0 counts as unset and is skipped. Example: with nonzero pixel
                    // size and printing mode, company "A", name "B" and remaining block "R", the
                    // result reads "<pixel>, <mode>, A, B, R".
                    if (si.PixelSizeEnum != 0) {
                        res += _printerConverter.Convert((VelleVan.Consts.SiEPrinterPixelSize)si.PixelSizeEnum, typeof(string), null, null)?.ToString() + ", ";
                    }
                    if (si.PrintingModeEnum != 0) {
                        res += _printerConverter.Convert((VelleVan.Consts.SiEPrintingMode)si.PrintingModeEnum, typeof(string), null, null)?.ToString() + ", ";
                    }
                    if (si.MaterialCompany != null) {
                        res += si.MaterialCompany + ", ";
                    }
                    if (si.MaterialName != null) {
                        res += si.MaterialName + ", ";
                    }
                    if (si.RemainingBlockName != null) {
                        // RemainingBlockName is the only part appended without a following ", ".
                        res += si.RemainingBlockName;    
                    }

                    result = res;

                } else {

                    // Layout for every other group, with BlockName in place of the printer fields:
                    // company "A", name "B", block "C" and remaining "R" give "A, B, C, R".
                    string res = string.Empty;
                    if (si.MaterialCompany != null) {
                        res += si.MaterialCompany + ", ";
                    }
                    if (si.MaterialName != null) {
                        res += si.MaterialName + ", ";
                    }
                    if (si.BlockName != null) {
                        res += si.BlockName + ", ";
                    }
                    if (si.RemainingBlockName != null) {
                        res += si.RemainingBlockName;    
                    }

                    result = res;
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
        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture ) {
            object result = DependencyProperty.UnsetValue;
            return result;
        }
    }
}
