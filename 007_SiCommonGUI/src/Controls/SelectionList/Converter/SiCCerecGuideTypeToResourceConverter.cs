/*
 * Turns a selection-list item into an icon or a caption for its CerecGuideType. The property's
 * string form is parsed into SiECerecGuideType, and the enum name then builds either an image key
 * or a translation key, depending on the binding's target type.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCCerecGuideTypeToResourceConverter : SiCTileResourceConverterBase
    {
        #region IValueConverter Members
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }
            SiCSelectionListItemAutoModel selectionItem = value as SiCSelectionListItemAutoModel;
            if (selectionItem == null)
            {
                return DependencyProperty.UnsetValue;
            }
            SiECerecGuideType cerecGuide;
            // Parsing the property's string form accepts an enum value, its name or its number.
            // Anything that does not parse leaves the binding unset. A value named Abc later
            // produces image key IDI_Abc80 and text key IDS_Abc.
            if (!Enum.TryParse<SiECerecGuideType>(selectionItem.GetProperty("CerecGuideType").ToString(), out cerecGuide))
            {
                return DependencyProperty.UnsetValue;
            }
            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_" + cerecGuide + "80");
            }
            if (targetType == typeof(ImageSource))
            {
                // This ImageSource target goes straight to the image lookup, without trying an
                // ImageBrush first.
                return FindImageSource("IDI_" + cerecGuide + "80");
            }
            if (targetType == typeof(string))
            {
                object translated = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_" + cerecGuide, "");
                if (translated != null)
                {
                    return translated.ToString();
                }
                // When the translation lookup returns null, the boxed enum value itself is
                // returned, not its name as a string.
                return cerecGuide;
            }
            return DependencyProperty.UnsetValue;
        }
        #endregion

    }
     
}
