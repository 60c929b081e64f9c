/*
 * Maps a scan-body-type view model to tile resources named after its ScanbodyType value:
 * "IDI_<name>80" images and translated "IDS_<name>" text. For String targets the EScanbodyType
 * value itself is returned as the automation id, and also when the translation is null. Null
 * values, foreign values and other targets yield DependencyProperty.UnsetValue.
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
  public class SiCScanbodyTypeInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return DependencyProperty.UnsetValue;
      }

      if (value is SiCScanbodyTypeInfoViewModel == false)
      {
        return DependencyProperty.UnsetValue;
      }

      var aIViewModel = value as SiCScanbodyTypeInfoViewModel;

      EScanbodyType aScanbodyType = aIViewModel.ScanbodyType;

      if (targetType == typeof(Brush))
      {
        return FindImageBrush("IDI_" + aScanbodyType + "80");
      }

      if (targetType == typeof(ImageSource))
      {
        var brush = FindImageBrush("IDI_" + aScanbodyType + "80");
        return brush != null ? brush.ImageSource : FindImageSource("IDI_" + aScanbodyType + "80");
      }

      if (targetType == typeof(String))
      {
        if (parameter != null && parameter.Equals("AutomationID"))
        {
          // The enum value is returned as a boxed object, not as its name string.
          return aScanbodyType;
        }
 
        var text = SiCLanguageManager.TranslateString("IDS_" + aScanbodyType, "");
        // Only a null translation falls through to the enum fallback; an empty one is returned as
        // is.
        if (text != null)
        {
          return text.ToString();
        }

        return aScanbodyType;
      }

      return DependencyProperty.UnsetValue;
    }


  }
}
