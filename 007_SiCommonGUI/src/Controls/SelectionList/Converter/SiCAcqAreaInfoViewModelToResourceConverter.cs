/*
 * Maps an area-info view model's AreaType to a tile brush, image source or text. The image keys
 * carry no size suffix, so an area type named X looks up "IDI_X" for both Brush and ImageSource.
 * String targets give the enum name for the "AutomationID" parameter and otherwise the translation
 * of "IDS_X", with null turned into an empty string. Any other target yields UnsetValue.
 */
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCAcqAreaInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        #region IValueConverter

        public override object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            SiCAcqAreaInfoViewModel item = value as SiCAcqAreaInfoViewModel;

            if (item == null)
            {
                return DependencyProperty.UnsetValue;
            }

            VelleVan.Consts.ECAIAreaType type = item.AreaType;

            // Brush
            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_" + type);
            }

            else if (targetType == typeof(ImageSource))
            {
                // ImageSource is fetched directly here, without first trying the brush resource.
                return FindImageSource("IDI_" + type);
            }
            else if (targetType == typeof(string))
            {
                if (parameter != null && parameter.Equals("AutomationID"))
                {
                    return type.ToString();
                }
                string text = SiCLanguageManager.TranslateString("IDS_" + type, "");
                return text ?? string.Empty;
            }
            else
            {
                return DependencyProperty.UnsetValue;
            }
        }
        #endregion
    }
}
