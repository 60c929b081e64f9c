/*
 * Maps a mill device type to the service image shown for it, and can be used directly in XAML as a
 * markup extension that supplies itself as the converter. Known types look up a named image
 * resource and fall back to a placeholder icon when that lookup finds nothing. Other types and
 * values that are not SiEDeviceType yield DependencyProperty.UnsetValue, and conversion works in
 * one direction only.
 */
namespace SiCommonGUI.Controls.Mill
{
  using VelleVan.Consts;
  using SiCommonGUI.Helpers;
  using System;
  using System.Globalization;
  using System.Windows;
  using System.Windows.Data;
  using System.Windows.Markup;
  using System.Windows.Media;

  public class SiCServiceDeviceToImageSourceConverter : MarkupExtension, IValueConverter
  {
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return this;
    }

    #region IValueConverter Member

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // UnsetValue makes the binding use its FallbackValue or the target's default instead of a
      // null image.
      object result = DependencyProperty.UnsetValue;
      if (value is SiEDeviceType)
      {
        switch((SiEDeviceType)value)
        {
          case SiEDeviceType.SI_DEVICETYPE_INT_SERVICE:
            result = FindImageSource("IDI_DeviceService");
            break;
          case SiEDeviceType.SI_DEVICETYPE_MCXL_LCS:
            result = FindImageSource("IDI_MCXLCSService");
            break;
          case SiEDeviceType.SI_DEVICETYPE_MCXL_HE:
            result = FindImageSource("IDI_MCXLHEService");
            break;
          case SiEDeviceType.SI_DEVICETYPE_MCXL_LAB:
            result = FindImageSource("IDI_MCXLLabService");
            break;
          case SiEDeviceType.SI_DEVICETYPE_MCXL_LS:
            result = FindImageSource("IDI_MCXLLSService");
            break;
          case SiEDeviceType.SI_DEVICETYPE_MCXL_VA:
            result = FindImageSource("IDI_MCXLVAService");
            break;
          // VE and VX share a single image.
          case SiEDeviceType.SI_DEVICETYPE_MCXL_VE:
          case SiEDeviceType.SI_DEVICETYPE_MCXL_VX:
            result = FindImageSource("IDI_MCXLVXService");
            break;
        }
      }

      return result;
    }

    /// <summary>
    /// Tries SiCResourceHelper first. On null it looks up the placeholder in the application
    /// resources, which yields null if that key is not found either.
    /// </summary>
    protected System.Windows.Media.ImageSource FindImageSource(string resName)
    {
        ImageSource source = SiCResourceHelper.FindImageSource(resName);
        if (source != null)
        {
            return source;
        }

        return Application.Current.TryFindResource("IDI_ImageSourceDummyIcon45") as ImageSource;
    }

    /// <summary>
    /// Always returns UnsetValue, so a two-way binding never writes a value back to its source.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      object result = DependencyProperty.UnsetValue;
      return result;
    }
    #endregion IValueConverter Member
  }
}
