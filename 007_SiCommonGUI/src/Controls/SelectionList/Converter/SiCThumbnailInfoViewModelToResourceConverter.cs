/*
 * Produces thumbnail tile content from a thumbnail view model. Brush targets get a new ImageBrush
 * around the bitmap that SiCGuidToImageBrushHelper returns for the item's GUID. String targets
 * depend on the parameter: "AutomationID" gives "Thumbnail_<number>", "Number" the number and
 * "Time" the time. There is no ImageSource case. An empty GUID, a missing bitmap, a null or other
 * parameter, or any other target gives DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.Data;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
  public class SiCThumbnailInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return DependencyProperty.UnsetValue;
      }

      if (value is SiCThumbnailInfoViewModel == false)
      {
        return DependencyProperty.UnsetValue;
      }

      var aIViewModel = value as SiCThumbnailInfoViewModel;

      if (targetType == typeof(Brush))
      {
        // The brush is created before the lookup, but it is returned only after a bitmap has been
        // assigned to it.
        ImageBrush rValue = new ImageBrush();
        string guid = aIViewModel.GUID;

        // An empty GUID skips the lookup and falls through to the String check and then to
        // UnsetValue.
        if (guid.Length > 0)
        {
          System.Windows.Media.Imaging.BitmapSource aSource;
          if ((aSource = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(guid)) != null)
          {
            rValue.ImageSource = aSource;
            if (rValue != null)
            {
              return rValue;
            }
          }
        }
      }

      if (targetType == typeof(String))
      {
        if (parameter != null)
        {
          if (parameter.Equals("AutomationID"))
          {
            var aNumb = aIViewModel.ThumbnailNumber;
            // A ThumbnailNumber of 4 gives "Thumbnail_4".
            return $"Thumbnail_{aNumb}";
          } 

          if (parameter.Equals("Number"))
          {
            // Number and Time are returned as the view model holds them, without conversion to
            // string.
            if (aIViewModel.ThumbnailNumber != null)
            {
              return aIViewModel.ThumbnailNumber;
            }
          }
          else if (parameter.Equals("Time"))
          {
            if (aIViewModel.ThumbnailTime != null)
            {
              return aIViewModel.ThumbnailTime;
            }
          }
        }
      }

      return DependencyProperty.UnsetValue;
    }


  }
}
