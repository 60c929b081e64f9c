/*
 * Supplies tile resources for a model-generation base-plate view model from the name of its
 * PlateType value. Images are looked up under "IDI_<name>80", and text under the translated
 * "IDS_<name>" key. With the "AutomationID" parameter the bare enum name is returned. Null or
 * foreign values and unhandled targets fall through to DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
  public class SiCModelGenBasePlateInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return DependencyProperty.UnsetValue;
      }

      if (value is SiCModelGenBasePlateInfoViewModel == false)
      {
        return DependencyProperty.UnsetValue;
      }

      var aIViewModel = value as SiCModelGenBasePlateInfoViewModel;

      SiEInterfaceModelGenBaseplate aPlateType = aIViewModel.PlateType;


      if (targetType == typeof(Brush))
      {
        // For a plate type named X this returns the brush stored under "IDI_X80".
        return FindImageBrush("IDI_" + aPlateType + "80");
      }

      if (targetType == typeof(ImageSource))
      {
        var brush = FindImageBrush("IDI_" + aPlateType + "80");
        // The brush's image is used if a brush exists; otherwise the plain image resource of the
        // same key is returned.
        return brush != null ? brush.ImageSource : FindImageSource("IDI_" + aPlateType + "80");
      }

      if (targetType == typeof(String))
      {
        if (parameter != null && parameter.Equals("AutomationID"))
        {
          return aPlateType.ToString();
        }

        return SiCLanguageManager.TranslateString("IDS_" + aPlateType, "");
      }

      return DependencyProperty.UnsetValue;
    }


  }
}
