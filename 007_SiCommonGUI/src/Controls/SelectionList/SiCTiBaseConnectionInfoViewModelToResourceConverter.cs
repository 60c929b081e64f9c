/*
 * Picks what a tile shows for a Ti base connection item, based on the binding's target type. A
 * Brush target gets the image brush stored under the IDI_TiBaseConnection80 key. An ImageSource
 * target gets the image of the IDI_TiBaseConnection45 key when the parameter is "Small", and of
 * the IDI_TiBaseConnection80 key otherwise. A String target gets the name or an automation ID. A
 * null value, another view model type or another target type returns
 * DependencyProperty.UnsetValue.
 */
using System;
using System.Windows;
using System.Windows.Media;

using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.Controls.SelectionList.Converter;

namespace SiCommonGUI.Controls.SelectionList
{
  public class SiCTiBaseConnectionInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
  {
    public override Object Convert(Object  value,
                                   Type    targetType,
                                   Object  parameter,
                                   System.Globalization.CultureInfo culture)
    {
      Object obj = DependencyProperty.UnsetValue;

      if (value != null)
      {
        SiCTiBaseConnectionInfoViewModel viewModel = value as SiCTiBaseConnectionInfoViewModel;

        if (viewModel != null)
        {
          if (targetType == typeof(Brush))
          {
            obj = FindImageBrush("IDI_TiBaseConnection80");
          }
          else if (targetType == typeof(ImageSource))
          {
            // Equals is called on the parameter object, so a string "Small" matches. The image is
            // taken from a brush under that key when one is found; if the brush lookup returns
            // null, the key is looked up as an ImageSource instead.
            if ((parameter != null) && parameter.Equals("Small"))
            {
              ImageBrush imageBrush = FindImageBrush("IDI_TiBaseConnection45");

              if (imageBrush != null)
              {
                obj = imageBrush.ImageSource;
              }
              else
              {
                obj = FindImageSource("IDI_TiBaseConnection45");
              }
            }
            else
            {
              ImageBrush imageBrush = FindImageBrush("IDI_TiBaseConnection80");

              if (imageBrush != null)
              {
                obj = imageBrush.ImageSource;
              }
              else
              {
                obj = FindImageSource("IDI_TiBaseConnection80");
              }
            }
          }
          else if (targetType == typeof(String))
          {
            // For "AutomationID" the ID is formatted into the string, so ID 7 gives
            // "TiBaseConnection_ID7". Otherwise the name is used, and a null name leaves
            // UnsetValue.
            if ((parameter != null) && parameter.Equals("AutomationID"))
            {
              obj = String.Format("TiBaseConnection_ID{0}", viewModel.TiBaseConnectionID);
            }
            else if (viewModel.TiBaseConnectionName != null)
            {
              obj = viewModel.TiBaseConnectionName;
            }
          }
        }
      }

      return obj;
    }
  }
}
