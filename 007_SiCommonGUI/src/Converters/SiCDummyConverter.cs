/*
 * Passes the value through unchanged in both directions and acts as a placeholder converter usable
 * inline as a markup extension.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Converters
{
  /// <summary>
  /// Converter to mark converters that are not implemented.
  /// </summary>
  class SiCDummyConverter : MarkupExtension, IValueConverter
  {
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return this;
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return value;
    }

    /// <summary>
    /// ConvertBack also returns its input, so two-way bindings round-trip unchanged.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return value;
    }
  }
}
