/*
 * Supplies patient tile content. Brush and ImageSource targets get the fixed "IDI_Patient80"
 * image. The "AutomationID" parameter gets the external id ExtId. Any other String request gets a
 * display line built by SiCPatientHelper from last name, first name, birth date and ExtId in the
 * eFULL_NAME style. Null or non-patient values and other targets return
 * DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.Data;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
  public class SiCPatientViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return DependencyProperty.UnsetValue;
      }

      if (value is SiCommonGUI.ViewModel.Data.SiCPatientViewModel == false)
      {
        return DependencyProperty.UnsetValue;
      }

      var aIViewModel = value as SiCommonGUI.ViewModel.Data.SiCPatientViewModel;

      if (targetType == typeof(Brush))
      {
        return FindImageBrush("IDI_Patient80");
      }

      if (targetType == typeof(ImageSource))
      {
        var brush = FindImageBrush("IDI_Patient80");
        return brush != null ? brush.ImageSource : FindImageSource("IDI_Patient80");
      }

      if (targetType == typeof(String))
      {
        if (parameter != null && parameter.Equals("AutomationID"))
        {
          // ExtId is returned directly, without a null check, so the automation id is whatever the
          // view model holds.
          return aIViewModel.ExtId;
        }

        var lastname = aIViewModel.LastName;
        var firstname = aIViewModel.FirstName;
        var birthdate = aIViewModel.DateOfBirth;
        var identifier = aIViewModel.ExtId;

        // Which of the four parts appear, and how they are joined, is decided by the helper
        // according to eFULL_NAME.
        return SiCPatientHelper.GetPatientInfoToDisplay(lastname, firstname, birthdate, identifier,
          SiEDisplayType.eFULL_NAME);
      }

      return DependencyProperty.UnsetValue;
    }


  }
}
