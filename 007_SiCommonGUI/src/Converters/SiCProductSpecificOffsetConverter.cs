/*
 * Turns a bound indent (a double) into a list position for WPF bindings. For the inLab MC X5,
 * inLab MC XL and CEREC Premium MC XL products it subtracts the converter parameter, read as a
 * number. For every other product the offset stays zero. Results below zero are clamped to 0.0.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using VelleVan.Consts;
using SiCommonGUI;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Converters
{
    /// <summary>
    /// This converter normalizes the position of custom projects in inLab lists, by offsetting the position by 
    /// the offset of the built-in content divider.
    /// </summary>
    public class SiCProductSpecificOffsetConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double offset = 0;
            switch (SiCApplicationInformationManager.Instance.ProductInfo.eProduct)
            {
                case EProduct.INLAB_MC_X5:
                case EProduct.INLAB_MC_XL:
                case EProduct.CERECPREMIUM_MC_XL:
                    // If the parameter text does not parse, TryParse sets offset to 0, so the
                    // indent comes back unchanged apart from the clamp.
                    Double.TryParse(parameter.ToString(), out offset);
                    break;
                case EProduct.NULL:
                    break;
                case EProduct.CERECPREMIUM_MC_XL_Stack:
                    break;
                case EProduct.CEREC:
                    break;
                case EProduct.FONA:
                    break;
            }
            // Unboxing requires value to be a boxed double. Example: indent 30 with parameter "20"
            // gives 10, while indent 10 gives -10, which is returned as 0.0.
            var indent = (Double)value;
            var indentOffset = indent - offset;
            return indentOffset < 0 ? 0.0d : indentOffset;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings can use this converter, since converting back throws.
            throw new NotImplementedException();
        }
    }
}
