using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controls;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    /// <summary>
    /// Maps the restoration list group mode to the notification shown for it. It is a markup
    /// extension so it can be used inline in XAML.
    /// </summary>
    public class SiCElementGroupModeToNotificationConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// Converts <see cref="SiEGroupMode"/> to <see cref="GroupedStates"/>
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>The conversion result as <see cref="GroupedStates"/> value</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and values of any other type give UnsetValue.
            if (value is SiEGroupMode)
            {
                // Only the two listed members are mapped. Any other member falls through to
                // UnsetValue.
                switch ((SiEGroupMode)value)
                {
                    case SiEGroupMode.RestorationSelectionListGroupMode_Grouped:
                        return GroupedStates.Grouped;
                    case SiEGroupMode.RestorationSelectionListGroupMode_Ungrouped:
                        return GroupedStates.UnGrouped;
                }
            }
            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
