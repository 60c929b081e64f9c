/*
 * Maps a guide-type view model to tile resources by its CerecGuideType. The icon brush and the
 * image source come from the key "IDI_" plus the enum name plus "80". The text is the translation
 * of "IDS_" plus the enum name. Null or foreign values and other target types yield UnsetValue.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Resources;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converter to provide the resources of a SiCCerecGuideTypeInfoViewModel instance
    /// </summary>
    public class SiCCerecGuideTypeInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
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
            //Get view data
            SiCCerecGuideTypeInfoViewModel item = value as SiCCerecGuideTypeInfoViewModel;
            if (item == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // Get guide type
            SiECerecGuideType type = item.CerecGuideType;

            // Brush
            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_" + type + "80");
            }
            else if (targetType == typeof(ImageSource))
            {
                return FindImageSource("IDI_" + type + "80");
            }
            // string
            else if (targetType == typeof(string))
            {
                // convert text using resource manager
                object text = SiCLanguageManager.TranslateString("IDS_" + type, "");
                // When the translation is null, the boxed enum value itself is returned rather
                // than a string.
                return text != null ? text.ToString() : type;
            }
            else
            {
                return DependencyProperty.UnsetValue;
            }
        }

        #endregion
    }
}
