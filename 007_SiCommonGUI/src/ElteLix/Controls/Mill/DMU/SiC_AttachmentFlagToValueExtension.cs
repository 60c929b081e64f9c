/*
 * Lets XAML turn a numeric magazine flag mask into one of two values. The markup extension
 * collects the flag to compare against and the true and false results. ProvideValue hands these,
 * together with the type descriptor context, to a new converter. The converter tests whether every
 * bit of the named flag is set in the bound value and converts the chosen result to the binding's
 * target type.
 */
using VelleVan.Consts;
using FenraNo.Markup;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.Mill.DMU
{
  public class SiCMagazineFlagToValueExtension : SiCAdapterExtension<DependencyObject, object>
  {
    [DefaultValue(null)]
    [ConstructorArgument("compareValue")]
    public object CompareValue { get; set; }

    [DefaultValue(false)]
    public object FalseValue { get; set; }

    [DefaultValue(true)]
    public object TrueValue { get; set; }

    public SiCMagazineFlagToValueExtension()
    {
      FalseValue = false;
      TrueValue = true;
    }

    public SiCMagazineFlagToValueExtension(object compareValue) : this()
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
      return new SiCMagazineFlagToValueConverter(this, serviceProvider as ITypeDescriptorContext);
    }
  }

  public class SiCMagazineFlagToValueConverter : IValueConverter
  {
    [DefaultValue(null)]
    public object CompareValue { get; set; }

    [DefaultValue(false)]
    public object FalseValue { get; set; }

    [DefaultValue(true)]
    public object TrueValue { get; set; }

    private ITypeDescriptorContext typeDescriptorContext;

    internal SiCMagazineFlagToValueConverter(SiCMagazineFlagToValueExtension extension, ITypeDescriptorContext typeDescriptorContext)
    {
      // Values are copied once here, so changing the extension's properties after ProvideValue has
      // run does not affect this converter.
      CompareValue = extension.CompareValue;
      FalseValue = extension.FalseValue;
      TrueValue = extension.TrueValue;

      this.typeDescriptorContext = typeDescriptorContext;
    }

    public SiCMagazineFlagToValueConverter()
    {
      FalseValue = false;
      TrueValue = true;
    }

    public SiCMagazineFlagToValueConverter(object compareValue) : this()
    {
      CompareValue = compareValue;
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      uint intValue;
      // Text that does not parse as an unsigned integer, such as a negative number, leaves
      // intValue at zero, which matches no nonzero flag.
      uint.TryParse(value.ToString(), out intValue);

      SiEMagazineFlags flag;
      // CompareValue may be an enum member or its name as text; a name that does not parse leaves
      // flag at its zero value.
      Enum.TryParse(CompareValue.ToString(), out flag);

      object retValue;
      if(ContaintsElement(intValue, flag))
      {
        retValue = TrueValue;
      }
      else
      {
        retValue = FalseValue;
      }

      return SiCTargetTypeConverter.Convert(retValue, targetType, typeDescriptorContext);
    }

    private bool ContaintsElement(uint mask, SiEMagazineFlags flag)
    {
      // For example, mask 6 with a flag of value 2 gives 6 & 2 = 2, so the result is true; a flag
      // of value 5 gives 6 & 5 = 4, so it is false. A zero flag always matches.
      var result = (mask & (uint)flag) == (uint)flag;
      return result;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
  }
}
