/*
 * Maps a stack-export view model to tile resources named after its StackExport value. It returns
 * "IDI_<name>80" for Brush and ImageSource targets, and for strings either the translated
 * "IDS_<name>" text or, with the "AutomationID" parameter, the bare enum name. Anything that is
 * not handled, including a null or foreign value, returns DependencyProperty.UnsetValue.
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
  public class SiCMillStackExportInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return DependencyProperty.UnsetValue;
      }

      if (value is SiCMillStackExportInfoViewModel == false)
      {
        return DependencyProperty.UnsetValue;
      }

      var aIViewModel = value as SiCMillStackExportInfoViewModel;

      SiEStackExport aExportMode = aIViewModel.StackExport;

      if (targetType == typeof(Brush))
      {
        // For an export mode named X the brush key becomes "IDI_X80".
        return FindImageBrush("IDI_" + aExportMode + "80");
      }

      if (targetType == typeof(ImageSource))
      {
        var brush = FindImageBrush("IDI_" + aExportMode + "80");
        // When FindImageBrush finds nothing, the image is taken from the plain image resource
        // under the same key.
        return brush != null ? brush.ImageSource : FindImageSource("IDI_" + aExportMode + "80");
      }

      if (targetType == typeof(String))
      {
        if (parameter != null && parameter.Equals("AutomationID"))
        {
          return aExportMode.ToString();
        }

        return SiCLanguageManager.TranslateString("IDS_" + aExportMode, "");
      }

      return DependencyProperty.UnsetValue;
    }


  }
}
