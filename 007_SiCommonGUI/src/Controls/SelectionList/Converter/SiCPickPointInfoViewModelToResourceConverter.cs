/*
 * Gives only text for a pick-point view model: its ID as the automation id, or otherwise a summary
 * line of manufacturer, restoration colour, position and tooth colour. No images are provided, so
 * Brush and ImageSource targets, like null or foreign values, get DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using SiCommonGUI.ViewModel.Data;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
  public class SiCPickPointInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return DependencyProperty.UnsetValue;
      }

      if (value is SiCPickPointInfoViewModel == false)
      {
        return DependencyProperty.UnsetValue;
      }

      var aIViewModel = value as SiCPickPointInfoViewModel;


      if (targetType == typeof(String))
      {
        if (parameter != null && parameter.Equals("AutomationID"))
        {
          var aId = aIViewModel.ID;
          return aId.ToString();
        }

        var color = aIViewModel.RestorationColor;
        var posx = aIViewModel.PositionX.ToString();
        var posy = aIViewModel.PositionY.ToString();
        var man = aIViewModel.Manufacturer;
        var tc = aIViewModel.ToothColor;

        // For manufacturer "M", colour "C", position 1 and 2 and tooth colour "T", this gives "M:C
        // (1,2) : T".
        return $"{man}:{color} ({posx},{posy}) : {tc}";
      }

      return DependencyProperty.UnsetValue;
    }

  }
}
