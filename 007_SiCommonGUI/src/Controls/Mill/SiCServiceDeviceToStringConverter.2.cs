/*
 * Turns a mill device type into a display name translated by SiCLanguageManager, and can be used
 * directly in XAML as a markup extension that supplies itself as the converter. Several types
 * share one text key. The BATIO, COBRA and LITHIUM types, like any type without a case and any
 * value that is not SiEDeviceType, produce DependencyProperty.UnsetValue. ConvertBack never yields
 * a value.
 */
namespace SiCommonGUI.Controls.Mill
{
  using VelleVan.Consts;
  using FenraNo.Manager;
  using System;
  using System.Globalization;
  using System.Windows;
  using System.Windows.Data;
  using System.Windows.Markup;

  public class SiCServiceDeviceToStringConverter : MarkupExtension, IValueConverter
  {
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return this;
    }

    #region IValueConverter Member

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      object result = DependencyProperty.UnsetValue;
      if (value is SiEDeviceType)
      {
        switch ((SiEDeviceType)value)
        {
          // Listed explicitly to get no text; they end up with UnsetValue like the unlisted types.
          case SiEDeviceType.SI_DEVICETYPE_INT_BATIO:
          case SiEDeviceType.SI_DEVICETYPE_INT_COBRA:
          case SiEDeviceType.SI_DEVICETYPE_LITHIUM:
            break;
          // LCS, LAB and LS share one text key, while HE, VA and VX each have their own. VE has no
          // case here, so it gets UnsetValue.
          case SiEDeviceType.SI_DEVICETYPE_MCXL_LCS:
          case SiEDeviceType.SI_DEVICETYPE_MCXL_LAB:
          case SiEDeviceType.SI_DEVICETYPE_MCXL_LS:
            result = SiCLanguageManager.TranslateString("IDS_MCXL", "");
            break;
          case SiEDeviceType.SI_DEVICETYPE_MCXL_HE:
            result = SiCLanguageManager.TranslateString("IDS_MCXL_HE", "");
            break;
          case SiEDeviceType.SI_DEVICETYPE_MCXL_VA:
            result = SiCLanguageManager.TranslateString("IDS_MCXL_VA", "");
            break;
          case SiEDeviceType.SI_DEVICETYPE_MCXL_VX:
            result = SiCLanguageManager.TranslateString("IDS_MCXL_VX", "");
            break;
          case SiEDeviceType.SI_DEVICETYPE_INT_SERVICE:
            result = SiCLanguageManager.TranslateString("IDS_DMU", "");
            break;
          case SiEDeviceType.SI_DEVICETYPE_INT_ROCKET:
            result = SiCLanguageManager.TranslateString("IDS_HTC_Rocket", "");
            break;
        }
      }

      return result;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      object result = DependencyProperty.UnsetValue;
      return result;
    }
    #endregion IValueConverter Member
  }
}
