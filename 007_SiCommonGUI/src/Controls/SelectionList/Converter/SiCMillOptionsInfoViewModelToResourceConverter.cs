/*
 * Resolves tile content for a mill-options view model from the name of its MillOptions value.
 * Images are looked up under "IDI_<name>80", display text is the translation of "IDS_<name>", and
 * the "AutomationID" parameter returns the bare enum name. Null values, values of another type and
 * other target types give DependencyProperty.UnsetValue.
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
  public class SiCMillOptionsInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return DependencyProperty.UnsetValue;
      }

      if (value is SiCMillOptionsInfoViewModel == false)
      {
        return DependencyProperty.UnsetValue;
      }

      var aIViewModel = value as SiCMillOptionsInfoViewModel;

      EMillOptions aOption = aIViewModel.MillOptions;

      if (targetType == typeof(Brush))
      {
        return FindImageBrush("IDI_" + aOption + "80");
      }

      if (targetType == typeof(ImageSource))
      {
        var brush = FindImageBrush("IDI_" + aOption + "80");
        // The brush's image is preferred; the plain image resource of the same key is only a
        // fallback when no brush is found.
        return brush != null ? brush.ImageSource : FindImageSource("IDI_" + aOption + "80");
      }

      if (targetType == typeof(String))
      {
        if (parameter != null && parameter.Equals("AutomationID"))
        {
          return aOption.ToString();
        }

        // Any parameter other than "AutomationID", including null, leads to the translated text.
        return SiCLanguageManager.TranslateString("IDS_" + aOption, "");
      }

      return DependencyProperty.UnsetValue;
    }


  }
}
