/*
 * Maps a legend value category to the foreground brush defined for it in the application
 * resources, as a one-way WPF converter that XAML can reference inline.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using VelleVan.Consts;



namespace SiCommonGUI.Controls.Legend
{
    public class SiCLegendValueColorToBrushConverter : MarkupExtension, IValueConverter
    {
        //convert method
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing requires the bound value to be a boxed SiELegendValueColor, so null or any
            // other type throws here.
            SiELegendValueColor newValue = (SiELegendValueColor)value;
            SolidColorBrush brush;
            switch (newValue)
            {
                case SiELegendValueColor.CRITICAL:
                    brush = Application.Current.TryFindResource("IDB_Legend_Critical_FG") as SolidColorBrush;
                    break;
                case SiELegendValueColor.HIGHLIGHT:
                    brush = Application.Current.TryFindResource("IDB_Legend_Highlight_FG") as SolidColorBrush;
                    break;
                case SiELegendValueColor.DEFAULT:
                // Unknown enum values fall back to the default brush. The result is null if the
                // resource is missing or is not a SolidColorBrush.
                default:
                    brush = Application.Current.TryFindResource("IDB_Legend_Default_FG") as SolidColorBrush;
                    break;
            }
            return brush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
