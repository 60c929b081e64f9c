/*
 * Turns a thumbnail-filter view model into tile resources named after its ThumbnailFilter value:
 * "IDI_<name>80" images and text from translating "IDS_<name>". There is no automation-id case, so
 * every String target gets the translated text, whatever the parameter. Null or foreign values and
 * other targets return DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
  public class SiCThumbnailFilterInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return DependencyProperty.UnsetValue;
      }

      if (value is SiCThumbnailFilterInfoViewModel == false)
      {
        return DependencyProperty.UnsetValue;
      }

      var aIViewModel = value as SiCThumbnailFilterInfoViewModel;

      ECAIThumbnailFilter aFilter = aIViewModel.ThumbnailFilter;

      if (targetType == typeof(Brush))
      {
        return FindImageBrush("IDI_" + aFilter + "80");
      }

      if (targetType == typeof(ImageSource))
      {
        var brush = FindImageBrush("IDI_" + aFilter + "80");
        // For a filter named X the image comes from the "IDI_X80" brush, or from the plain image
        // resource of that key when no brush is found.
        return brush != null ? brush.ImageSource : FindImageSource("IDI_" + aFilter + "80");
      }

      if (targetType == typeof(String))
      {
        return SiCLanguageManager.TranslateString("IDS_" + aFilter, "");
      }

      return DependencyProperty.UnsetValue;
    }


  }
}
