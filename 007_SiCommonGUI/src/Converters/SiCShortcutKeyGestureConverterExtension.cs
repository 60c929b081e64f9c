/*
 * Looks up the key gesture that the shortcut manager singleton holds for a bound key value.
 * Conversion back is not supported.
 */
using SiCommonGUI.Managers;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;

namespace SiCommonGUI.Converters
{
  public class SiCShortcutKeyGestureConverterExtension
    : MarkupExtension, IValueConverter
  {
    public SiCShortcutKeyGestureConverterExtension()
    {
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return this;
    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // return a KeyGesture if we can get one for the passed key
      object retVal = null;
      // A null value returns null rather than DependencyProperty.UnsetValue, so the target
      // receives null and no binding fallback applies.
      if (value != null)
      {
        retVal = SiCShortcutManager.Instance.GetGestureForKey(value);
      }

      return retVal;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
