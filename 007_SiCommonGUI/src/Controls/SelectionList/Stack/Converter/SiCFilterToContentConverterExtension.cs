using VelleVan.Consts;
using FenraNo.Manager;
using SiCommonGUI.ViewModel.Data;
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    /// <summary>
    /// Defines the <see cref="SiCFilterToContentConverterExtension" />
    /// </summary>
    public class SiCFilterToContentConverterExtension : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Provides the value
        /// </summary>
        /// <param name="serviceProvider">The <see cref="IServiceProvider"/></param>
        /// <returns>The <see cref="object"/></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning this lets the converter be written inline in XAML as a markup extension
            // without a resource entry.
            return this;
        }

        /// <summary>
        /// The Convert
        /// </summary>
        /// <param name="value">The value<see cref="object"/></param>
        /// <param name="targetType">The targetType<see cref="Type"/></param>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <param name="culture">The culture<see cref="System.Globalization.CultureInfo"/></param>
        /// <returns>The <see cref="object"/></returns>
        public object Convert(object value, Type targetType,
                          object parameter, System.Globalization.CultureInfo culture)
        {
            object result = DependencyProperty.UnsetValue;

            // Only a SiCFilterOptionsItemInfoViewModel is converted; any other value, or null,
            // yields UnsetValue so the binding falls back to its FallbackValue or default.
            SiCFilterOptionsItemInfoViewModel item = value as SiCFilterOptionsItemInfoViewModel;

            if (item != null)
            {
                // A filter option with no case here also leaves UnsetValue, so a new option needs
                // its own case and resource key.
                switch (item.FilterOption)
                {
                    case SiEFilterOption.eFO_ShowAll:
                        result = SiCLanguageManager.TranslateString("IDS_eFO_ShowAll");
                        break;
                    // The resource keys spell out the numbers, so the option eFO_ShowLast8Weeks
                    // maps to IDS_eFO_ShowLastEightWeeks rather than to a key built from the enum
                    // name.
                    case SiEFilterOption.eFO_ShowLast8Weeks:
                        result = SiCLanguageManager.TranslateString("IDS_eFO_ShowLastEightWeeks");
                        break;
                    case SiEFilterOption.eFO_ShowLast2Weeks:
                        result = SiCLanguageManager.TranslateString("IDS_eFO_ShowLastTwoWeeks");
                        break;
                    case SiEFilterOption.eFO_ShowToday:
                        result = SiCLanguageManager.TranslateString("IDS_eFO_ShowToday");
                        break;
                    case SiEFilterOption.eFO_ShowLast24h:
                        result = SiCLanguageManager.TranslateString("IDS_eFO_ShowLast24h");
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// The ConvertBack
        /// </summary>
        /// <param name="value">The value<see cref="object"/></param>
        /// <param name="targetType">The targetType<see cref="Type"/></param>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <param name="culture">The culture<see cref="System.Globalization.CultureInfo"/></param>
        /// <returns>The <see cref="object"/></returns>
        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack never pushes a value back; UnsetValue tells the binding to leave the
            // source alone.
            Object result = DependencyProperty.UnsetValue;
            return result;
        }
    }
}
