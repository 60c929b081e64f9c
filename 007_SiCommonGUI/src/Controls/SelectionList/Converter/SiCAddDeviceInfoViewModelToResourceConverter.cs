/*
 * Convert ignores its inputs and returns DependencyProperty.UnsetValue on every call, so a binding
 * that uses it falls back to its FallbackValue or to the property default.
 */
using VelleVan.Consts;
using VelleVan.Data;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCAddDeviceInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        #region IValueConverter

        public override object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
