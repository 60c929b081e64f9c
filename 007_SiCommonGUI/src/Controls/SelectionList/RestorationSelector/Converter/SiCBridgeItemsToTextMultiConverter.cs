using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using FenraNo.CustomControls.ToothSelector.Comparer;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    /// <summary>
    /// Names a bridge by its outer teeth, e.g. "14-16": values are the bridge's items, the
    /// odontogram, the item count and the format of the two tooth numbers.
    /// </summary>
    public class SiCBridgeItemsToTextMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            IEnumerable<object> items = values[0] as IEnumerable<object>;
            int[] outerNumbers = items != null ? GetOuterNumbers(items) : new int[0];
            if (outerNumbers.Length != 2)
            {
                return DependencyProperty.UnsetValue;
            }
            SiCOdontogramMultiConverterExtension odontogramConverter = new SiCOdontogramMultiConverterExtension();
            object first = odontogramConverter.Convert(new[] { outerNumbers[0], values[1] }, targetType, parameter, culture);
            object last = odontogramConverter.Convert(new[] { outerNumbers[1], values[1] }, targetType, parameter, culture);
            return string.Format((string)values[3], first, last);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The first and the last tooth of the bridge along the arch, or none if no item is on a
        /// tooth.
        /// </summary>
        public int[] GetOuterNumbers(IEnumerable<object> items)
        {
            List<int> teeth = items.OfType<SiCRestorationElementSelectorInfoViewModel>().Select(item => item.ToothNumber)
                .Where(number => number / 10 >= 1 && number / 10 <= 8 && number % 10 >= 1 && number % 10 <= 8).ToList();
            if (teeth.Count == 0)
            {
                return new int[0];
            }
            SiCToothSorter sorter = new SiCToothSorter { IsMultiQuadrant = teeth.Select(number => number / 10).Distinct().Count() > 1 };
            teeth.Sort(sorter);
            return new[] { teeth[0], teeth[teeth.Count - 1] };
        }
    }
}
