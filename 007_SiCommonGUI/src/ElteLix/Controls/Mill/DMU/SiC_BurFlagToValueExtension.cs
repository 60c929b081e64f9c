/*
 * Gives bur flags the same two-value flag test. The markup extension gathers the compare flag and
 * the true and false results, and ProvideValue passes them with the type descriptor context into a
 * new converter. Convert reads the bound value as a 16-bit mask, so System.Convert.ToUInt16 throws
 * for values outside 0 to 65535 or values it cannot convert. It then checks that all bits of the
 * named flag are present and converts the chosen result to the binding's target type. Converting
 * back is not supported.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

using VelleVan.Consts;
using FenraNo.Markup;

namespace SiCommonGUI.Controls.Mill.DMU
{
  public class SiCBurFlagToValueExtension : SiCAdapterExtension<DependencyObject, object>
  {
    [DefaultValue(null)]
    [ConstructorArgument("compareValue")]
    public object CompareValue { get; set; }

    [DefaultValue(false)]
    public object FalseValue { get; set; }

    [DefaultValue(true)]
    public object TrueValue { get; set; }

    public SiCBurFlagToValueExtension()
    {
      FalseValue = false;
      TrueValue = true;
    }

    public SiCBurFlagToValueExtension(object compareValue)
      : this()
    {
      CompareValue = compareValue;
    }

    /// <summary>
    /// <see cref="IMarkupExtension.ProvideValue"/>の作り直し
    /// </summary>
    /// <param name="serviceProvider"><see cref="IMarkupExtension.ProvideValue"/></param>
    /// <returns><see cref="IMarkupExtension.ProvideValue"/></returns>
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      // ここが本番
      return new SiCBurFlagToValueConverter(this, serviceProvider as ITypeDescriptorContext);
    }
  }

  public class SiCBurFlagToValueConverter : IValueConverter
  {
    [DefaultValue(null)]
    public object CompareValue { get; set; }

    [DefaultValue(false)]
    public object FalseValue { get; set; }

    [DefaultValue(true)]
    public object TrueValue { get; set; }

    private ITypeDescriptorContext typeDescriptorContext;

    internal SiCBurFlagToValueConverter(SiCBurFlagToValueExtension extension, ITypeDescriptorContext typeDescriptorContext)
    {
      // Copied once when the extension provides its value; later edits to the extension do not
      // reach this converter.
      CompareValue = extension.CompareValue;
      FalseValue = extension.FalseValue;
      TrueValue = extension.TrueValue;

      this.typeDescriptorContext = typeDescriptorContext;
    }

    public SiCBurFlagToValueConverter()
    {
      FalseValue = false;
      TrueValue = true;
    }

    public SiCBurFlagToValueConverter(object compareValue)
      : this()
    {
      CompareValue = compareValue;
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      //マスクを取得
      UInt16 mask = System.Convert.ToUInt16(value);
      SiEBurFlags flag;
      // A name in CompareValue that does not parse leaves flag at its zero value, which every mask
      // contains, so TrueValue is returned.
      Enum.TryParse(CompareValue.ToString(), out flag);

      // The 16-bit mask widens to uint for ContainsElement without changing its bits.
      object retValue = ContainsElement(mask, flag) ? TrueValue : FalseValue;

      return SiCTargetTypeConverter.Convert(retValue, targetType, typeDescriptorContext);
    }
    /// <summary>
    /// 指定したマスクが指定したフラグを含むかどうか
    /// </summary>
    /// <param name="mask">マスク</param>
    /// <param name="flag">フラグ</param>
    /// <returns>含むならTrue、含まないならFalse</returns>
    bool ContainsElement(uint mask, SiEBurFlags flag)
    {
      // For example, mask 0x0C with a flag of value 0x04 gives 0x04, equal to the flag, so the
      // result is true; a flag of 0x03 gives 0x00, so it is false.
      return (mask & (uint)flag) == (uint)flag;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
