/*
 * Reads one state flag from a list item info object, chosen by the string converter parameter, for
 * use in one-way WPF bindings.
 */
using VelleVan.Consts;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Converters
{
  /// <summary>
  /// Provides a default implementation of IValueConverter for converting the SiSListItemInfoBase classes or derived to a defined type of data.
  /// </summary>
  public class SiCItemInfoBaseExtractrionConverter : MarkupExtension, IValueConverter
  {
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return this;
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // A null value or parameter, an unknown parameter name, or a flag that holds no value all
      // fall through to DependencyProperty.UnsetValue, which lets the binding use its fallback.
      if (parameter != null && value != null)
      {
        // get selection state
        if (parameter.Equals("isSelected"))
        {
          // This is a hard cast, so a non-null value of another type throws InvalidCastException
          // instead of falling through.
          SiSItemInfoBase info = (SiSItemInfoBase)value;
          if ((info != null) && (info.isSelected != null))
          {
            return info.isSelected.Value;
          }
        }
        // get enabled state
        else if (parameter.Equals("isEnabled"))
        {
          SiSItemInfoBase info = (SiSItemInfoBase)value;
          if ((info != null) && (info.isEnabled != null))
          {
            return info.isEnabled.Value;
          }
        }
        // get visibility state
        else if (parameter.Equals("isVisible"))
        {
          SiSItemInfoBase info = (SiSItemInfoBase)value;
          if ((info != null) && (info.isVisible != null))
          {
            // A false isVisible maps to Collapsed rather than Hidden, so the element takes no
            // layout space. isVisibleAsBool below returns the same flag unconverted.
            return info.isVisible.Value ? Visibility.Visible : Visibility.Collapsed;
          }
        }
        // get visibility state
        else if (parameter.Equals("isVisibleAsBool"))
        {
          SiSItemInfoBase info = (SiSItemInfoBase)value;
          if ((info != null) && (info.isVisible != null))
          {
            return info.isVisible.Value;
          }
        }
      }
      return DependencyProperty.UnsetValue;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new System.NotSupportedException();
    }
  }

}
