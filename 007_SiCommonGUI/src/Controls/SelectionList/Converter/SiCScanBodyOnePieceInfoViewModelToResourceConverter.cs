/*
 * Converts a one-piece scan-body view model into tile content, but reports every unhandled case
 * with null rather than DependencyProperty.UnsetValue. Brush targets get the 80-size icon.
 * ImageSource targets get the 45-size icon for the parameter "Small" and the 80-size one
 * otherwise. String targets get the scan-body name.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using SiCommonGUI.ViewModel.Data;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
  /// <summary>
  /// Having no access modifier, the class is internal to its assembly.
  /// </summary>
  class SiCScanBodyOnePieceInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return null;
      }

      if (value is SiCScanBodyOnePieceInfoViewModel == false)
      {
        return null;
      }

      var aIViewModel = value as SiCScanBodyOnePieceInfoViewModel;

      if (targetType == typeof(Brush))
      {
        return FindImageBrush("IDI_OnePieceScanbody80");
      }

      if (targetType == typeof(ImageSource))
      {
        if (parameter != null && parameter.Equals("Small"))
        {
          var brush = FindImageBrush("IDI_OnePieceScanbody45");
          if (brush != null)
          {
            return brush.ImageSource;
          }

          return FindImageSource("IDI_OnePieceScanbody45");
        }

        {
          // This bare block is reached whenever the parameter is not "Small" and supplies the
          // default 80-size image. As in the "Small" branch, the brush's image is preferred over a
          // plain image resource.
          var brush = FindImageBrush("IDI_OnePieceScanbody80");
          if (brush != null)
          {
            return brush.ImageSource;
          }

          return FindImageSource("IDI_OnePieceScanbody80");
        }
      }

      if (targetType == typeof(String))
      {
        // The parameter is ignored for strings, so there is no separate automation id; a null name
        // returns null.
        if (aIViewModel.ScanBodyName != null)
        {
          return aIViewModel.ScanBodyName;
        }
      }

      return null;
    }


  }
}
