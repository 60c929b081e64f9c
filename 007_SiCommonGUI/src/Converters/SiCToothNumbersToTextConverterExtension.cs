/*
 * Builds display text for either a set of tooth numbers or a single tooth number, taken from
 * whichever of exactly two multi-binding values holds it, by delegating to SiCRestorationHelper.
 */
using SiCommonGUI.Helpers;
using FenraNo.Diagnostics;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Converters
{
  /// <summary>
  /// Translates Tooth Numbers (ie. intenger in range [00;48[ into their FDI Notation).
  /// </summary>
  public class SiCToothNumbersToTextConverterExtension
    : MarkupExtension, IMultiValueConverter
  {
    #region ctors
    public SiCToothNumbersToTextConverterExtension()
    {
    }
    #endregion ctors

    #region MarkupExtension implementation
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return this;
    }
    #endregion MarkupExtension implementation

    #region IMultiValueConverter implementation
    // possible values: toothNumber, IEnumerable toothNumber.
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      object returnValue = DependencyProperty.UnsetValue;
      // Any other count of values, or neither slot holding a usable input, returns
      // DependencyProperty.UnsetValue.
      if (values!=null && values.Length == 2)
      {
        // A sequence in the first slot wins over the second. Only if neither slot is an
        // IEnumerable<int> does the code look for a single int.
        IEnumerable<int> toothNumbers = values[0] as IEnumerable<int>;
        if (toothNumbers == null)
        {
          toothNumbers = values[1] as IEnumerable<int>;
        }
        if (toothNumbers != null)
        {
          // When the converter parameter is a string, it is the separator between numbers;
          // otherwise " - " is used.
          string separator = parameter as string;
          if (separator != null)
          {
            returnValue = SiCRestorationHelper.GetToothNumbersDisplayText(toothNumbers, parameter as string);
          }
          else
          {
            returnValue = SiCRestorationHelper.GetToothNumbersDisplayText(toothNumbers, " - ");
          }
        }
        else
        {
          int toothNumber = -1;
          if (values[0] is int)
          {
            toothNumber = (int)values[0];
          }
          else if (values[1] is int)
          {
            toothNumber = (int)values[1];
          }

          // Only positive numbers are rendered. For values {17, null} the text for 17 is returned,
          // while 0, negatives or no int at all leave UnsetValue.
          if (toothNumber > 0)
          {
            returnValue = SiCRestorationHelper.GetToothNumberDisplayText(toothNumber);
          }
        }
      }
      return returnValue;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
    #endregion IMultiValueConverter implementation
  }
}
