/*
 * Supplies the same fixed InEos2 tile image for every selection-list item, whatever the item
 * holds; the item is only checked for its type. Brush targets get the ImageBrush. ImageSource
 * targets get that brush's image, or a direct image lookup when no brush is found. All other
 * targets stay unset.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCConfigInEos2ToResourceConverter : SiCTileResourceConverterBase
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
            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_InEos2420");
            }
            if (targetType == typeof(ImageSource))
            {
                // The brush is tried first so that both target types show the same picture
                // whenever a brush resource exists.
                ImageBrush imageBrush = FindImageBrush("IDI_InEos2420");
                if (imageBrush != null)
                {
                    return imageBrush.ImageSource;
                }
                return FindImageSource("IDI_InEos2420");
            }
            return DependencyProperty.UnsetValue;
        }
        #endregion

    }
     
}
