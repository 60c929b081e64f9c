/*
 * Builds shade-guide tile content into rValue, which keeps DependencyProperty.UnsetValue for null
 * or foreign values. Brush and ImageSource targets get the "IDI_ShadeGuide80" image. String
 * targets get "ShadeGuide_ID<id>" for the "AutomationID" parameter, or the guide name.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using SiCommonGUI.ViewModel.Data;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
  public partial class SiCShadeGuideInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      Object rValue = DependencyProperty.UnsetValue;
      if (value != null)
      {
        // The as-cast replaces an explicit type check; a mismatch leaves aIViewModel null.
        var aIViewModel = value as SiCShadeGuideInfoViewModel;

        if (aIViewModel != null)
        {
          if (targetType == typeof(Brush))
          {
            rValue = FindImageBrush("IDI_ShadeGuide80");
          }
          else if (targetType == typeof(ImageSource))
          {
            var brush = FindImageBrush("IDI_ShadeGuide80");
            // Without a brush resource, the plain image resource of the same key is returned.
            rValue = brush != null ? brush.ImageSource : FindImageSource("IDI_ShadeGuide80");
          }
          else if (targetType == typeof(String))
          {
            if (parameter != null && parameter.Equals("AutomationID"))
            {
              // An item with ID 5 becomes "ShadeGuide_ID5".
              rValue = $"ShadeGuide_ID{aIViewModel.ID}";
            }
            else
            {
              // A null guide name leaves the result unset.
              if (aIViewModel.ShadeGuideName != null)
              {
                rValue = aIViewModel.ShadeGuideName;
              }
            }
          }
        }
      }

      return rValue;
    }


  }
}
