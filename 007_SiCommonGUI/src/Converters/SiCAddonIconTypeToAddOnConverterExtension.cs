using VelleVan.Consts;
using FenraNo.CustomControls;
using FenraNo.Diagnostics;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Converters
{
  /// <summary>
  /// To be used as markup extension for WPF, provides IValueConverter for
  /// conversion from type SiEAddonIconType (value of guiItemInfo) to type 
  /// SiEAddOn for placing SiDSHIconAddonControl into Tile item type 
  /// controls.
  ///
  /// Important remarks: SiEAddOn is header only and will find its way (header only) to 
  /// WPFWidget; unfortunately, SiDSHIconAddonControl has to be replaced by a WPF component, 
  /// best: the WPFLibrarywide available SiCAddonControl since SiDSHIconAddonControl is
  /// found in SiCustomControl; also, the upper two icons (eIAT_TODO, eIAT_DONE) will
  /// not be supported.
  /// 
  /// However, this class may still be used for transitional purposes. Hands off.
  /// </summary>
  public class SiCAddonIconTypeToAddOnConverterExtension
    : MarkupExtension, IValueConverter
  {
    #region ctors
    public SiCAddonIconTypeToAddOnConverterExtension()
    {
    }
    #endregion ctors

    #region IValueConverter implementation
    // IValueConverter.Convert implementation
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      object retVal = DependencyProperty.UnsetValue;

      // Boxed values of other types, including ints, return UnsetValue rather than being
      // converted.
      if (value is SiEAddonIconType)
      {
        SiEAddonIconType addonIconType = (SiEAddonIconType)value;
        retVal = Convert(addonIconType);
      }

      return retVal;
    }

    /// <summary>
    /// Static interface to Convert(addonIconType, targetType, parameter, culture) used by this class,
    /// available for reuse.
    /// </summary>
    /// <param name="addonIconType">Addon type to parse into SiEAddon</param>
    /// <returns>The converted addon icon, SiEAddOn.eAddOnType_Undefined if not convertable or no
    /// addon requested by addonIconType.</returns>
    public static SiEAddOn Convert(SiEAddonIconType addonIconType)
    {
      // Any input with no mapping ends as Undefined, which means no add-on is shown.
      SiEAddOn retVal = SiEAddOn.eAddOnType_Undefined;

      switch (addonIconType)
      {
        case SiEAddonIconType.eIAT_TODO:
        case SiEAddonIconType.eIAT_Done:
          retVal = SiEAddOn.eAddOnType_Undefined;
          break;

        case SiEAddonIconType.eIAT_Delete:
          retVal = SiEAddOn.eAddOnType_Delete;
          break;

        case SiEAddonIconType.eIAT_Dropdown:
          retVal = SiEAddOn.eAddOnType_DownArrow;
          break;

        // Use SiEAddOn value in header match to eIAT_Fav
        case SiEAddonIconType.eIAT_Fav:
          retVal = SiEAddOn.eAddOnType_Fav;
          break;

        // use value in header match to eIAT_GolMold
        case SiEAddonIconType.eIAT_GoldMold:
          retVal = SiEAddOn.eAddOnType_GoldMold;
          break;

        // Error, Red and Green map to add-ons with different names (Warning, Nok, Ok), so the enum
        // names do not match one to one.
        case SiEAddonIconType.eIAT_Error:
          retVal = SiEAddOn.eAddOnType_Warning;
          break;
       
        case SiEAddonIconType.eIAT_Red:
          retVal = SiEAddOn.eAddOnType_Nok;
          break;

        case SiEAddonIconType.eIAT_Green:
          retVal = SiEAddOn.eAddOnType_Ok;
          break;

        case SiEAddonIconType.eIAT_Suggestion:
          retVal = SiEAddOn.eAddOnType_Plus;
          break;

        case SiEAddonIconType.eIAT_White:
          // In previous implementation, a 32x32px marker was used in this case,
          // refering to IDS_WhiteMarkerIcons. Since IL_Success ist 16x16px
          // the icon will be scaled.
          retVal = SiEAddOn.eAddOnType_EvvovikColor;
          break;

        case SiEAddonIconType.eIAT_Duplicate:
          retVal = SiEAddOn.eAddOnType_Duplicate;
          break;

        // Values added to SiEAddonIconType later land here and show nothing; they are logged only
        // at Debug level.
        default:
          retVal = SiEAddOn.eAddOnType_Undefined;
          SiCLogger.Debug(string.Format("{0}.{1}(...): Unhandled case {2}!", nameof(SiCAddonIconTypeToAddOnConverterExtension), nameof(Convert), addonIconType));
          break;
      }

      return retVal;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
    #endregion IValueConverter implementation

    #region MarkupExtension implementation
    /// <summary>
    /// Microsoft WPF Infrastructure: MarkupExtension property for this converter.
    /// </summary>
    /// <param name="serviceProvider"></param>
    /// <returns></returns>
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return this;
    }
    #endregion MarkupExtension implementation
  }
}
