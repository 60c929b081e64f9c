/*
 * Maps a multi-unit-abutment view model to tile content, collecting the answer in rValue. rValue
 * starts as DependencyProperty.UnsetValue and stays so for null or foreign values. Brush targets
 * get the 80-size icon. ImageSource targets get the 45-size icon when the parameter is "Small" and
 * the 80-size one otherwise. String targets get an automation id or the abutment name.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using SiCommonGUI.ViewModel.Data;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
  public class SiCMultiUnitAbutmentInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      Object rValue = DependencyProperty.UnsetValue;
      if (value != null)
      {
        // The as-cast doubles as the type check: a value of another type leaves aIViewModel null,
        // and the result stays unset.
        var aIViewModel = value as SiCMultiUnitAbutmentInfoViewModel;

        if (aIViewModel != null)
        {
          if (targetType == typeof(Brush))
          {
            rValue = FindImageBrush("IDI_MultiUnitAbutment80");
          }

          // The Brush case is a separate if, but a Brush target matches none of the branches
          // below, so its result is kept.
          if (targetType == typeof(ImageSource))
          {
            if (parameter != null && parameter.Equals("Small"))
            {
              var brush = FindImageBrush("IDI_MultiUnitAbutment45");
              rValue = brush != null ? brush.ImageSource : FindImageSource("IDI_MultiUnitAbutment45");
            }
            else
            {
              var brush = FindImageBrush("IDI_MultiUnitAbutment80");
              rValue = brush != null ? brush.ImageSource : FindImageSource("IDI_MultiUnitAbutment80");
            }
          }
          else if (targetType == typeof(String))
          {
            if (parameter != null && parameter.Equals("AutomationID"))
            {
              // An item with MultiUnitAbutmentID 7 gives "MultiUnitAbutment_ID7".
              rValue = $"MultiUnitAbutment_ID{aIViewModel.MultiUnitAbutmentID}";
            }
            else
            {
              if (aIViewModel.MultiUnitAbutmentName != null)
              {
                // A null name leaves rValue as UnsetValue rather than null.
                rValue = aIViewModel.MultiUnitAbutmentName;
              }
            }
          }
        }
      }

      return rValue;
    }


  }
}
