using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.Mill.DMU
{
    public class SiCMagazinTypeToContentConverterExtension : MarkupExtension, IValueConverter
    {
        public SiCMagazinTypeToContentConverterExtension() { }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        /// <summary>
        /// Gives the group name to string targets and the colour field to Brush targets. Types are
        /// compared exactly, so a SolidColorBrush target, any other type, another value or a colour
        /// field that is no colour yields UnsetValue and the binding uses its fallback.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object obj = DependencyProperty.UnsetValue;

            if (value is SiSMaterialClassMachiningProcessGroup)
            {
                if (targetType.Equals(typeof(string)))
                {
                    return ((SiSMaterialClassMachiningProcessGroup)value).m_sGroupName;
                }
                else if (targetType.Equals(typeof(Brush)))
                {
                    try
                    {
                        return (Brush)new BrushConverter().ConvertFromString(((SiSMaterialClassMachiningProcessGroup)value).m_sColorHEXRGB ?? string.Empty);
                    }
                    catch (FormatException)
                    {
                    }
                }
            }
            return obj;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object obj = DependencyProperty.UnsetValue;

            return obj;
        }
    }
}
