/*
 * Returns DependencyProperty.UnsetValue for every input, null or not, so bindings that use it
 * always fall back to their default or fallback value.
 */
using VelleVan.Consts;
using FenraNo.Configurations;
using System;
using System.Globalization;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Liefert für ein Maschinen-ViewModel keine Grafik-Ressource
    /// </summary>
    public class SiCGenericMachineInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            return DependencyProperty.UnsetValue;
        }
    }
}
