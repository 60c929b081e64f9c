/*
 * Picks the selected material group out of a bound list so a selector can show it. ConvertBack
 * returns UnsetValue, so no value is written back to the source.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.Mill.DMU
{
    public class SiCMagazinTypeListToSelectionConverterExtension : MarkupExtension, IValueConverter
    {
        public SiCMagazinTypeListToSelectionConverterExtension() { }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
           return this;
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object obj = DependencyProperty.UnsetValue;

            if (value is List<SiSMaterialClassMachiningProcessGroup>)
            {
                var list = (List<SiSMaterialClassMachiningProcessGroup>)value;
                // The loop does not stop at a match, so when several groups are selected the last
                // one wins. With none selected, or with a value of another type, the result is
                // UnsetValue.
                foreach (SiSMaterialClassMachiningProcessGroup sbase in list)
                {
                    if (sbase.isSelected.Value)
                    {
                        obj = sbase;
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
