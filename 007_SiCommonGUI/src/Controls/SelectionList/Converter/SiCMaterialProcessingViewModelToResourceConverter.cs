/*
 * Turns a material-processing view model into tile resources keyed by the name of its
 * ProcessingMode value. Images come from "IDI_<mode>80", display text from translating
 * "IDS_<mode>", and the automation id is the bare enum name. Null or foreign values and unhandled
 * target types return DependencyProperty.UnsetValue.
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
  public class SiCMaterialProcessingViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return DependencyProperty.UnsetValue;
      }

      if (value is SiCMaterialProcessingViewModel == false)
      {
        return DependencyProperty.UnsetValue;
      }

      var aIViewModel = value as SiCMaterialProcessingViewModel;

      EProcessingMode aMode = aIViewModel.ProcessingMode;

      if (targetType == typeof(Brush))
      {
        // For a mode value named X the key is "IDI_X80", because concatenating an enum into a
        // string inserts the value's name.
        return FindImageBrush("IDI_" + aMode + "80");
      }

      if (targetType == typeof(ImageSource))
      {
        var brush = FindImageBrush("IDI_" + aMode + "80");
        return brush != null ? brush.ImageSource : FindImageSource("IDI_" + aMode + "80");
      }

      if (targetType == typeof(String))
      {
        if (parameter != null && parameter.Equals("AutomationID"))
        {
          return aMode.ToString();
        }

        // The translator gets an empty string as its second argument, and its result is returned
        // without any null check.
        return SiCLanguageManager.TranslateString("IDS_" + aMode, "");
      }

      return DependencyProperty.UnsetValue;
    }


  }
}
