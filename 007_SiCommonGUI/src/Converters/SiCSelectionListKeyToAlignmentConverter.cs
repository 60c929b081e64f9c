/*
 * One-way converter that chooses a HorizontalAlignment from the target that a SiCSelectionListKey
 * reports through GetTarget.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using VelleVan.Consts;

namespace SiCommonGUI.Converters
{
    [ValueConversion(typeof(SiCSelectionListKey), typeof(HorizontalAlignment))]
    public class SiCSelectionListKeyToAlignmentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is SiCSelectionListKey)
            {
                // LL gives Left and CC gives Center. Every other target, a null value, or a value
                // that isn't a SiCSelectionListKey falls through to Right.
                switch ((value as SiCSelectionListKey).GetTarget())
                {
                    case SiESelectionTarget.LL:
                    {
                        return HorizontalAlignment.Left;
                    }
                    case SiESelectionTarget.CC:
                    {
                        return HorizontalAlignment.Center;
                    }
                }
            }
            return HorizontalAlignment.Right;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
