/*
 * Builds shade-group tile content into rValue, which starts as DependencyProperty.UnsetValue.
 * Brush and ImageSource targets get the "IDI_ShadeGroup80" image. String targets get
 * "ShadeGroup_ID<id>" for the "AutomationID" parameter, and the group name otherwise.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using SiCommonGUI.ViewModel.Data;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
  public partial class SiCShadeGroupInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      Object rValue = DependencyProperty.UnsetValue;
      if (value != null)
      {
        // A value of another type makes this as-cast yield null, which keeps the result unset.
        var aIViewModel = value as SiCShadeGroupInfoViewModel;


        if (aIViewModel != null)
        {
          if (targetType == typeof(Brush))
          {
            rValue = FindImageBrush("IDI_ShadeGroup80");
          }
          else if (targetType == typeof(ImageSource))
          {
            var brush = FindImageBrush("IDI_ShadeGroup80");
            // The brush's image is preferred; the plain image resource under the same key is used
            // only when no brush is found.
            rValue = brush != null ? brush.ImageSource : FindImageSource("IDI_ShadeGroup80");
          }
          else if (targetType == typeof(String))
          {
            if (parameter != null && parameter.Equals("AutomationID"))
            {
              // For ID 12 the automation id is "ShadeGroup_ID12".
              rValue = $"ShadeGroup_ID{aIViewModel.ID}";
            }
            else
            {
              // A null name leaves rValue as UnsetValue.
              if (aIViewModel.ShadeGroupName != null)
              {
                rValue = aIViewModel.ShadeGroupName;
              }
            }
          }
        }
      }

      return rValue;
    }


  }
}
