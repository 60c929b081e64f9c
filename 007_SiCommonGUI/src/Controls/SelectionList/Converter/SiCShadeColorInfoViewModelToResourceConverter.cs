/*
 * Builds shade-colour tile content into rValue, which stays DependencyProperty.UnsetValue unless a
 * branch sets it. Brush and ImageSource targets get the "IDI_ShadeColor80" image. The
 * "AutomationID" parameter gets "ShadeColor_ID<id>", and any other String request gets the
 * shade-colour name.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using SiCommonGUI.ViewModel.Data;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
  public class SiCShadeColorInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      Object rValue = DependencyProperty.UnsetValue;

      if (value != null)
      {
        var aIViewModel = value as SiCShadeColorInfoViewModel;
        // The name is read with ?. before the null check below, so a foreign value gives null here
        // instead of throwing.
        var aShadeColorName = aIViewModel?.ShadeColorName;

        if (aIViewModel != null)
        {
          if (targetType == typeof(Brush))
          {
            rValue = FindImageBrush("IDI_ShadeColor80");
          }
          else if (targetType == typeof(ImageSource))
          {
            var brush = FindImageBrush("IDI_ShadeColor80");
            rValue = brush != null ? brush.ImageSource : FindImageSource("IDI_ShadeColor80");
          }
          else if (targetType == typeof(String))
          {
            if (parameter != null && parameter.Equals("AutomationID"))
            {
              // An item with ID 3 produces "ShadeColor_ID3".
              rValue = $"ShadeColor_ID{aIViewModel.ID}";
            }
            else if (aShadeColorName != null)
            {
              // A null name leaves the result unset.
              rValue = aShadeColorName.ToString();
            }
          }
        }
      }
      return rValue;
    }


  }
}
