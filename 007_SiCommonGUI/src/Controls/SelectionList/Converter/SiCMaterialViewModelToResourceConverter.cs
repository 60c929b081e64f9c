/*
 * Chooses the tile image and text for a material view model. For images, the two favorite keys
 * from SiSMaterial are used directly as resource keys. Any other non-empty ImageID is turned into
 * a brush through SetBrushFromGUID. When that yields nothing, or the id is empty, the generic
 * "IDI_Material80" resource is used. Strings give MaterialID for the "AutomationID" parameter and
 * the material name otherwise. Every other case yields DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
  public class SiCMaterialViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return DependencyProperty.UnsetValue;
      }

      if (value is SiCMaterialViewModel == false)
      {
        return DependencyProperty.UnsetValue;
      }

      var aIViewModel = value as SiCMaterialViewModel;
      string guid = aIViewModel.ImageID;

      if (targetType == typeof(Brush))
      {
        // check as Material Icon for Favorite / Standard
        if (!String.IsNullOrEmpty(guid))
        {
          // The favorite keys are used as resource names, so they are tested before
          // SetBrushFromGUID could treat them as image ids.
          if (guid.Equals(SiSMaterial.GetMaterialFavoritDefinedKey()) || guid.Equals(SiSMaterial.GetMaterialFavoritUndefinedKey()))
          {
            return FindImageBrush(guid.ToString());
          }

          // A null brush from the GUID lookup falls through to the generic material brush below.
          ImageBrush brush = SetBrushFromGUID(guid);
          if (brush != null)
          {
            return brush;
          }
        }

        return FindImageBrush("IDI_Material80");
      }


      // This mirrors the Brush branch step for step, but returns the ImageSource taken from the
      // resource or GUID brush.
      if (targetType == typeof(ImageSource))
      {
        // check as Material Icon for Favorite / Standard
        if (!String.IsNullOrEmpty(guid))
        {
          if (guid.Equals(SiSMaterial.GetMaterialFavoritDefinedKey()) || guid.Equals(SiSMaterial.GetMaterialFavoritUndefinedKey()))
          {
            return FindImageSource(guid.ToString());
          }

          ImageBrush brush = SetBrushFromGUID(guid);
          if (brush != null)
          {
            return brush.ImageSource;
          }
        }

        return FindImageSource("IDI_Material80");
      }
      else if (targetType == typeof(String))
      {
        if (parameter != null && parameter.Equals("AutomationID"))
        {
          return aIViewModel.MaterialID.ToString();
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
