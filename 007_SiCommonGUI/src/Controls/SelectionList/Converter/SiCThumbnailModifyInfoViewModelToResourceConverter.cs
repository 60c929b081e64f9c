/*
 * Maps a thumbnail-modify view model to tile resources named after its ThumbnailModify value:
 * "IDI_<name>80" images and text from translating "IDS_<name>". There is no automation-id branch,
 * so the parameter plays no part. Null or foreign values and other targets give
 * DependencyProperty.UnsetValue.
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
  public class SiCThumbnailModifyInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return DependencyProperty.UnsetValue;
      }

      if (value is SiCThumbnailModifyInfoViewModel == false)
      {
        return DependencyProperty.UnsetValue;
      }

      var aIViewModel = value as SiCThumbnailModifyInfoViewModel;

      ECAIThumbnailModify aModifier = aIViewModel.ThumbnailModify;

      if (targetType == typeof(Brush))
      {
        return FindImageBrush("IDI_" + aModifier + "80");
      }

      if (targetType == typeof(ImageSource))
      {
        var brush = FindImageBrush("IDI_" + aModifier + "80");
        // For a modifier named X the brush "IDI_X80" supplies the image; the plain image resource
        // of that key is used only if no brush is found.
        return brush != null ? brush.ImageSource : FindImageSource("IDI_" + aModifier + "80");
      }

      if (targetType == typeof(String))
      {
        return SiCLanguageManager.TranslateString("IDS_" + aModifier, "");
      }

      return DependencyProperty.UnsetValue;
    }


  }
}
