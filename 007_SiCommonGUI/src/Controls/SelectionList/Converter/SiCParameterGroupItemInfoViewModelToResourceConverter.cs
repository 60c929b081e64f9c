/*
 * Resolves tile resources for a parameter-group item from the name of its ParameterGroupType
 * value, which is stored in aItemFunction. Images are looked up under "IDI_<name>80", and text is
 * the translation of "IDS_<name>". The "AutomationID" parameter returns the bare name. Geometry
 * targets get a vector shape under "FLAT_<name>". Null or foreign values and other target types
 * return DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
  public class SiCParameterGroupItemInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return DependencyProperty.UnsetValue;
      }

      if (value is SiCParameterGroupItemInfoViewModel == false)
      {
        return DependencyProperty.UnsetValue;
      }

      var aIViewModel = value as SiCParameterGroupItemInfoViewModel;

      SiEParameterGroup aItemFunction = aIViewModel.ParameterGroupType;

      if (targetType == typeof(Brush))
      {
        return FindImageBrush("IDI_" + aItemFunction + "80");
      }

      if (targetType == typeof(ImageSource))
      {
        var brush = FindImageBrush("IDI_" + aItemFunction + "80");
        return brush != null ? brush.ImageSource : FindImageSource("IDI_" + aItemFunction + "80");
      }

      if (targetType == typeof(String))
      {
        if (parameter != null && parameter.Equals("AutomationID"))
        {
          // With the "AutomationID" parameter the enum name itself is the id, with no prefix.
          return aItemFunction.ToString();
        }
 
        return SiCLanguageManager.TranslateString("IDS_" + aItemFunction, "");
      }

      if (targetType == typeof(Geometry))
      {
        // For a group named X this asks FindGeometry for "FLAT_X"; the result is returned as
        // found.
        return FindGeometry("FLAT_" + aItemFunction);
      }

      return DependencyProperty.UnsetValue;
    }


  }
}
