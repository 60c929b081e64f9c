/*
 * Converts a binding value for display: a COM port item yields its port string, a baud rate item
 * yields its numeric rate, and anything else yields DependencyProperty.UnsetValue. It is also a
 * markup extension, so XAML can create it inline.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
  public class SiCMCLAdditionalTypeToContentConverter : MarkupExtension, IValueConverter
  {
    public SiCMCLAdditionalTypeToContentConverter()
    {
    }

    /// <summary>
    /// Returning this instance lets XAML use the converter inline without declaring it as a
    /// resource.
    /// </summary>
    public override Object ProvideValue(IServiceProvider serviceProvider)
    {
      return this;
    }

    public Object Convert(Object  value,
                          Type    targetType,
                          Object  parameter,
                          CultureInfo culture)
    {
      // Null and any other value type fall through to UnsetValue, which a WPF binding treats as no
      // value produced.
      Object obj = DependencyProperty.UnsetValue;

      if (value is SiSComPortDescItem)
      {
        obj = (value as SiSComPortDescItem).m_sComPort;
      }
      else if (value is SiSBaudRateDescItem)
      {
        obj = (value as SiSBaudRateDescItem).m_uiBaudRate;
      }

      return obj;
    }

    public Object ConvertBack( Object value, 
                               Type targetType,
                               Object parameter,
                               CultureInfo culture)
    {
      // Conversion back always produces UnsetValue, so a two-way binding never writes a value
      // back.
      Object obj = DependencyProperty.UnsetValue;

      return obj;
    }
  }
}
