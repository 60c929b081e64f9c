/*
 * Converts an area-calculation view model into either an image built from its GUID or a text for
 * its AreaType. ImageSource and Brush targets share one path: the helper returns a BitmapSource,
 * and a Brush target receives it wrapped in a new ImageBrush. String targets return the enum name
 * when the parameter is "AutomationID" and otherwise the translated "IDS_" text, with null
 * replaced by an empty string.
 */
using VelleVan.Consts;
using VelleVan.Data;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    class SiCAcqAreaCalculationInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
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
            SiCAcqAreaCalculationInfoViewModel item = value as SiCAcqAreaCalculationInfoViewModel;
            if (item == null)
            {
                return DependencyProperty.UnsetValue;
            }
            //GUID image
            if (targetType == typeof(ImageSource) ||
                targetType == typeof(Brush))
            {
                // A null or empty GUID, or a null result from the helper, skips the return and
                // ends at the final UnsetValue, so no default icon is shown.
                if (!string.IsNullOrEmpty(item.GUID))
                {
                    // For the Brush target the BitmapSource is wrapped in an ImageBrush so a
                    // Brush-typed property will accept it.
                    BitmapSource source = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(item.GUID);
                    if (source != null)
                    {
                        return targetType == typeof(Brush) ? new ImageBrush(source) : source;
                    }
                }
            }
            else if (targetType == typeof(string))
            {
                ECAIAreaType type = item.AreaType;
                // The parameter is checked for null first because Equals is called on it.
                if (parameter != null && parameter.Equals("AutomationID"))
                {
                    return type.ToString() ?? string.Empty;
                }
                else
                {
                    string text = SiCLanguageManager.TranslateString("IDS_" + type, "");
                    return text ?? string.Empty;
                }
            }
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
