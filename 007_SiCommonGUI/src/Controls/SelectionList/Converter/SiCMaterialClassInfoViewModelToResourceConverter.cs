/*
 * Converts a material-class view model into the content a selection tile binds to. Brush and
 * ImageSource targets get the fixed "IDI_MaterialClass80" image. String targets get the item's ID
 * when the parameter is "AutomationID", and its material name otherwise. A null or foreign value,
 * a null name or any other target type yields DependencyProperty.UnsetValue, which lets the
 * binding use its fallback.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
  public class SiCMaterialClassInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return DependencyProperty.UnsetValue;
      }

      if (value is SiCMaterialClassInfoViewModel == false)
      {
        return DependencyProperty.UnsetValue;
      }

      var aIViewModel = value as SiCMaterialClassInfoViewModel;

      if (targetType == typeof(Brush))
      {
        return FindImageBrush("IDI_MaterialClass80");
      }

      if (targetType == typeof(ImageSource))
      {
        var brush = FindImageBrush("IDI_MaterialClass80");
        // The brush resource is tried first and its image unwrapped; a plain image resource under
        // the same key is looked up only when no brush is found.
        return brush != null ? brush.ImageSource : FindImageSource("IDI_MaterialClass80");
      }

      if (targetType == typeof(String))
      {
        if (parameter != null && parameter.Equals("AutomationID"))
        {
          return aIViewModel.ID.ToString();
        }

        if (aIViewModel.MaterialName != null)
        {
          return aIViewModel.MaterialName;
        }
      }

      return DependencyProperty.UnsetValue;
    }


  }
}
