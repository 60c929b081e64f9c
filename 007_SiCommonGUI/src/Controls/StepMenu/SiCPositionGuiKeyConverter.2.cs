using System;
using System.ComponentModel;
using System.Globalization;
using VelleVan.Consts;
using FenraNo.Position;

namespace SiCommonGUI.Controls.StepMenu
{
  /// <summary>
  /// Responsible to convert the menu key from string to a position key
  /// </summary>
  /// <typeparam name="TKey">(Base)type of the menuKey - use <see cref="SiCMenuKey"/></typeparam>
  /// <typeparam name="TPosKey">(Base)Type of the position key - use <see cref="SiIPositionKey"/></typeparam>
  public class SiCPositionGuiKeyConverter<TKey, TPosKey> : TypeConverter
  {
    /// <summary>
    /// Accepts strings and anything assignable to TKey, matching the two input forms that
    /// ConvertFrom handles.
    /// </summary>
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      if (sourceType == typeof(string) || typeof(TKey).IsAssignableFrom(sourceType))
      {
        return true;
      }
      return base.CanConvertFrom(context, sourceType);
    }

    /// <summary>
    /// A string is first parsed into a TKey. A TKey, parsed or passed in directly, is then wrapped
    /// by calling a TPosKey constructor that takes it as its only argument. Any other value goes to
    /// the base converter.
    /// </summary>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      var rawStringValue = value as string;

      if (rawStringValue != null)
      {
        value = SiCGuiElementKeyConverter.FromString(rawStringValue, typeof(TKey), culture);
      }

      if (value is TKey)
      {
        return Activator.CreateInstance(typeof(TPosKey), new []{value});
      }

      return base.ConvertFrom(context, culture, value);
    }
  }
}
