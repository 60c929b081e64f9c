/*
 * Chooses an extra tile resource for a selection-list item. The multi-value converter reads the
 * first bound value and asks the factory for a converter that matches the item's concrete
 * view-model class, then passes the conversion on to that converter. When no converter fits, a
 * Visibility target gets Collapsed so the extra element is hidden, and any other target gets
 * UnsetValue.
 */
using FenraNo.SelectionList;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCItemViewModelToAdditionalResourceConverter : MarkupExtension, IMultiValueConverter
    {
        #region MarkupExtention

        /// <summary>
        /// Returning this instance lets XAML use the converter inline as a markup extension,
        /// without declaring it as a resource first.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #endregion

        #region IMultiValueConverter

        /// <summary>
        /// Only values[0] is read. A change in any other value bound to the MultiBinding still
        /// makes WPF call Convert again.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 1)
            {
                return DependencyProperty.UnsetValue;
            }

            var item = values[0] as SiISelectionListItem;

            if (item == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // A new converter is created on every call, so no converter carries state from one
            // conversion to the next.
            var converter = SiCItemViewModelToAdditionalResourceConverterFactory.CreateConverter(item);

            if (converter == null)
            {
                if (targetType == typeof(Visibility))
                {
                    return Visibility.Collapsed;
                }

                return DependencyProperty.UnsetValue;
            }

            return converter.Convert(values[0], targetType, parameter, culture);
        }

        /// <summary>
        /// Conversion runs one way only; a binding that tries to write back gets this exception.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }

    static class SiCItemViewModelToAdditionalResourceConverterFactory
    {
        /// <summary>
        /// The checks run in order and the first match wins, so if one listed view-model type
        /// derives from another, the derived type must be tested first. Patient view models and any
        /// unlisted type both return null, which Convert turns into Collapsed or UnsetValue.
        /// </summary>
        public static SiIItemViewModelToAdditionalResourceConverter CreateConverter(SiISelectionListItem item)
        {
            SiIItemViewModelToAdditionalResourceConverter converter = null;

            if (item is SiCommonGUI.ViewModel.Data.SiCPatientViewModel)
            {
                converter = null;
            }
            else if (item is SiCommonGUI.ViewModel.Data.SiCConfigPluginInfoViewModel)
            {
                converter = new SiCConfigPluginInfoViewModelToAdditionalResourceConverter();
            }
            else if (item is SiCommonGUI.ViewModel.Data.SiCConfigDeviceInfoViewModel)
            {
                converter = new SiCConfigDeviceInfoViewModelToAdditionalResourceConverter();
            }
            else if (item is SiCommonGUI.ViewModel.Data.SiCDeviceInfoViewModel)
            {
                converter = new SiCDeviceInfoViewModelToAdditionalResourceConverter();
            }
            else if (item is SiCommonGUI.ViewModel.Data.SiCBlockInfoViewModel)
            {
                converter = new SiCBlockInfoViewModelToAdditionalResourceConverter();
            }
            else if (item is SiCommonGUI.ViewModel.Data.SiCDeviceConfigurationMCXLViewModel)
            {
                converter = new SiCDeviceConfigurationMCXLViewModelToAdditionalResourceConverter();
            }
            else if (item is SiCommonGUI.ViewModel.Data.SiCDeviceConfigurationMCLViewModel)
            {
                converter = new SiCDeviceConfigurationMCLViewModelToAdditionalResourceConverter();
            }

            return converter;
        }
    }
}
