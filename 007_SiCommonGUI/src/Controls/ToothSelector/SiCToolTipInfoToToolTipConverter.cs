/*
 * Turns a SiCToolTipInfo into a fresh tooltip control on each binding evaluation, for one-way use
 * only.
 */
using System;
using System.Windows.Data;

namespace SiCommonGUI.Controls.ToothSelector
{
    internal class SiCToolTipInfoToToolTipConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The direct cast throws InvalidCastException for other types. A null value passes
            // through and produces a tooltip with all texts left empty.
            SiCToolTipInfo info = (SiCToolTipInfo) value;

            return new SiCToothSelectorToolTip(info);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
