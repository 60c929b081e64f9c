/*
 * Turns a bagel-item view model into resources keyed by its BagelItemType. Icons come from the key
 * "IDI_" plus the enum name plus "80", as a brush or as an image source. A string target gets the
 * enum name, and an Enum target gets the enum value itself.
 */
using VelleVan.Consts;
using VelleVan.Data;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Defines a converter to provide the resources
    /// of a SiCBagelItemInfoViewModel instance
    /// </summary>
    public class SiCBagelItemInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        #region IValueConverter

        public override object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // Null and values of other types give UnsetValue before any lookup.
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            SiCBagelItemInfoViewModel item = value as SiCBagelItemInfoViewModel;

            if (item == null)
            {
                return DependencyProperty.UnsetValue;
            }

            SiEBagelItemType type = item.BagelItemType;

            // Brush
            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_" + type + "80");
            }
            // ImageSource
            else if (targetType == typeof(ImageSource))
            {
                return FindImageSource("IDI_" + type + "80");
            }            
            else if (targetType == typeof(string))
            {
                // Both string branches return the enum name, so the "AutomationID" parameter does
                // not change the text.
                if (parameter != null && parameter.Equals("AutomationID"))
                {
                    return item.BagelItemType.ToString() ?? string.Empty;
                }
                else
                    return type.ToString();
            }
            else if (targetType == typeof(Enum))
            {
                // Only a target type of exactly Enum selects this branch. A property typed as the
                // concrete enum is not equal to typeof(Enum) and ends in UnsetValue.
                return type;
            }
            else
            {
                return DependencyProperty.UnsetValue;
            }            
        }

        #endregion
    }
}
