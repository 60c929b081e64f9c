/*
 * Produces tile resources for a mill-mode view model from the name of its MillMode value, which is
 * held in aMargin. Brush and ImageSource targets get "IDI_<name>80". Strings get the translated
 * "IDS_<name>" text, or the bare name when the parameter is "AutomationID". Any other case returns
 * DependencyProperty.UnsetValue.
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
  public class SiCMillModeInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return DependencyProperty.UnsetValue;
      }

      if (value is SiCMillModeInfoViewModel == false)
      {
        return DependencyProperty.UnsetValue;
      }

      var aIViewModel = value as SiCMillModeInfoViewModel;

      EMillMode aMargin = aIViewModel.MillMode;

      if (targetType == typeof(Brush))
      {
        return FindImageBrush("IDI_" + aMargin + "80");
      }

      if (targetType == typeof(ImageSource))
      {
        var brush = FindImageBrush("IDI_" + aMargin + "80");
        // If no brush resource exists under the key, a plain image resource with the same key is
        // returned instead.
        return brush != null ? brush.ImageSource : FindImageSource("IDI_" + aMargin + "80");
      }

      if (targetType == typeof(String))
      {
        if (parameter != null && parameter.Equals("AutomationID"))
        {
          return aMargin.ToString();
        }

        // For a mode named X the text key is "IDS_X"; the translator's result is passed through
        // unchanged.
        return SiCLanguageManager.TranslateString("IDS_" + aMargin, "");
      }

      return DependencyProperty.UnsetValue;
    }


  }
}
