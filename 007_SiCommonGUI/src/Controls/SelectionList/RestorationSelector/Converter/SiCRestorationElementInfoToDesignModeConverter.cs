/*
 * Exposes the DesignMode of a restoration element view model to a binding, and can be used
 * directly as a XAML markup extension because ProvideValue returns the converter itself.
 */
using Newtonsoft.Json.Linq;
using SiCommonGUI.ViewModel.Data;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter {
    [ValueConversion(typeof(SiCRestorationElementSelectorInfoViewModel), typeof(VelleVan.Consts.SiERestorationMode))]
    public class SiCRestorationElementInfoToDesignModeConverter : MarkupExtension, IValueConverter {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            SiCRestorationElementSelectorInfoViewModel viewModel = value as SiCRestorationElementSelectorInfoViewModel;
            if(viewModel is null) {
                // Returning UnsetValue for any other value lets the binding use its FallbackValue
                // instead of showing a mode.
                return DependencyProperty.UnsetValue;
            }
            return viewModel.DesignMode;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
