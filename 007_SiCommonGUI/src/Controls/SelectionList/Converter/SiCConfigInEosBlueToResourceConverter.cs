/*
 * Supplies the fixed InEosBlue tile image for every selection-list item, whatever the item holds;
 * the item is only checked for its type. Brush targets get the ImageBrush, and ImageSource targets
 * get that brush's image. Other targets stay unset.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCConfigInEosBlueToResourceConverter : SiCTileResourceConverterBase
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
                return FindImageBrush("IDI_InEosBlue420");
            }
            if (targetType == typeof(ImageSource))
            {
                // This branch has no direct image lookup. If no brush is found, execution drops to
                // the unset result.
                ImageBrush imageBrush = FindImageBrush("IDI_InEosBlue420");
                if (imageBrush != null)
                {
                    return imageBrush.ImageSource;
                }
            }
            return DependencyProperty.UnsetValue;
        }
        #endregion

    }
     
}
