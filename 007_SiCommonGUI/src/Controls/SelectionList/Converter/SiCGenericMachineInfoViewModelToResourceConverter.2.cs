/*
 * Checks for null and casts the value, but returns DependencyProperty.UnsetValue for every input,
 * so bindings that use it fall back to their FallbackValue or to the property default.
 */
using SiCommonGUI.ViewModel.Data;
using System;
using System.Globalization;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCGenericMachineInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            SiCGenericMachineInfoViewModel item = value as SiCGenericMachineInfoViewModel;

            return DependencyProperty.UnsetValue;
        }
    }
}
