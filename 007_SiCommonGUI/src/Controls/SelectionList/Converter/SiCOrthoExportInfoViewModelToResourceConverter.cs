/*
 * Serves two kinds of bound value, chosen by the converter parameter. With no parameter or
 * "AutomationID", the value must be an ortho-export view model. The name of its ItemFunction value
 * then keys "IDI_<name>80" images, the translated "IDS_<name>" text, or the bare automation name.
 * With "GroupHeader", the ToString() of any value is used the same way for images and text. Every
 * other parameter, and any unmatched target, gives DependencyProperty.UnsetValue.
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
  public class SiCOrthoExportInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return DependencyProperty.UnsetValue;
      }

      // A non-null parameter other than "AutomationID" skips this block. So a String target with a
      // null parameter is what reaches the translated text below.
      if (parameter == null || parameter.Equals("AutomationID"))
      {
        if (value is SiCOrthoExportInfoViewModel == false)
        {
          return DependencyProperty.UnsetValue;
        }

        var aIViewModel = value as SiCOrthoExportInfoViewModel;
        SiEOrthoExportItemFunction aItemFunction = aIViewModel.ItemFunction;

        if (targetType == typeof(Brush))
        {
          return FindImageBrush("IDI_" + aItemFunction + "80");
        }

        if (targetType == typeof(ImageSource))
        {
          var brush = FindImageBrush("IDI_" + aItemFunction + "80");
          return brush != null ? brush.ImageSource : FindImageSource("IDI_" + aItemFunction + "80");
        }

        if (targetType == typeof(String))
        {
          if (parameter != null && parameter.Equals("AutomationID"))
          {
            // This returns the enum value's name as a string.
            return aItemFunction.ToString();
          }

          // For an item function named X the text comes from translating "IDS_X".
          return SiCLanguageManager.TranslateString("IDS_" + aItemFunction, "");
        }
      }
      else if (parameter.ToString() == "GroupHeader")
      {
        // Group-header values are not type-checked: a header whose ToString() is "X" looks up
        // "IDI_X80" and "IDS_X". There is no Brush case here, so Brush targets fall through to
        // UnsetValue.
        var aGHvalue = value.ToString();
        if (targetType == typeof(ImageSource))
        {
          var brush = FindImageBrush("IDI_" + aGHvalue + "80");
          return brush != null ? brush.ImageSource : FindImageSource("IDI_" + aGHvalue + "80");
        }

        if (targetType == typeof(String))
        {
          return SiCLanguageManager.TranslateString("IDS_" + aGHvalue, "");
        }
      }


      return DependencyProperty.UnsetValue;
    }


  }
}
