/*
 * Converts a SiCAcqAddAreaInfoViewModel into a tile resource chosen by the binding's target type:
 * an image brush, an image source or translated text, each keyed by the item's AreaType. The icon
 * key is "IDI_" plus the enum name plus "80", and the text key is "IDS_" plus the enum name. A
 * null or foreign value, or any other target type, yields DependencyProperty.UnsetValue.
 */
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCAcqAddAreaInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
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

            // The as-cast turns an object of any other type into null, so the next check rejects
            // it as well.
            SiCAcqAddAreaInfoViewModel item = value as SiCAcqAddAreaInfoViewModel;

            if (item == null)
            {
                return DependencyProperty.UnsetValue;
            }

            VelleVan.Consts.ECAIAreaType type = item.AreaType;

            // Brush
            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_" + type + "80");
            }

            else if (targetType == typeof(ImageSource))
            {
                // Find image visualization instance
                ImageBrush imageBrushBorder = FindImageBrush("IDI_" + type + "80");
                // The image held by the brush resource is preferred, and FindImageSource is asked
                // for the same key only when no brush comes back.
                if (imageBrushBorder != null)
                {
                    // return image visualization instance 
                    return imageBrushBorder.ImageSource;
                }
                else
                {
                    return FindImageSource("IDI_" + type + "80");
                }
            }
            else if (targetType == typeof(string))
            {
                // The translation is returned as it comes from TranslateString, because this
                // converter has no AutomationID branch.
                string text = SiCLanguageManager.TranslateString("IDS_" + type, "");
                return text;
            }
            else
            {
                return DependencyProperty.UnsetValue;
            }
        }



        #endregion
    }
}
