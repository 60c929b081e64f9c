using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    /// <summary>
    /// Converter from the SiEMaterialClassMPGroupColor to a uint value of the color.
    /// </summary>
    public class SiCMaterialClassToUIntColorConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Stateless, so one instance can serve every binding that uses this markup extension.
        /// </summary>
        public SiCMaterialClassToUIntColorConverter()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// Implements the logic to convert a material class group color into the uint value of the color.
        /// </summary>
        /// <param name="value">value to convert</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">An additional param</param>
        /// <param name="culture">The culture in which to convert.</param>
        /// <returns>the uint color value, or unset value if the value is no known material class group color</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The type check already rejects null; both conditions give the unset value.
            if (value == null || !(value is SiEMaterialClassMPGroupColor))
            {
                return DependencyProperty.UnsetValue;
            }

            // Each value is returned as a boxed uint that fits in 24 bits. Consumers have to unbox
            // it as uint, not int. Enum members without a case give the unset value.
            switch ((SiEMaterialClassMPGroupColor)value)
            {
                case SiEMaterialClassMPGroupColor.eMC_Black: return 0x000000u;
                case SiEMaterialClassMPGroupColor.eMC_Gray: return 0x808080u;
                case SiEMaterialClassMPGroupColor.eMC_GrayBlue: return 0x6B8BA4u;
                case SiEMaterialClassMPGroupColor.eMC_GreyishBlue: return 0x5E819Du;
                case SiEMaterialClassMPGroupColor.eMC_White: return 0xFFFFFFu;
                case SiEMaterialClassMPGroupColor.eMC_RedOrange: return 0xFF4500u;
                case SiEMaterialClassMPGroupColor.eMC_Yellow: return 0xFFFF00u;
                case SiEMaterialClassMPGroupColor.eMC_Violett: return 0xEE82EEu;
                default:
                    return DependencyProperty.UnsetValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings may use this converter; converting back throws.
            throw new NotImplementedException();
        }
    }
}
