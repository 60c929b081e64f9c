/*
 * Maps a selection list item for an additional acquisition area to a brush, an image source or a
 * translated label, depending on the binding's target type. The item's AreaType property drives
 * all three results. Image keys are built as IDI_ + area type + 80, and label keys as IDS_ + area
 * type. A null value, an item of another type or any other target type gives
 * DependencyProperty.UnsetValue.
 */
using VelleVan.Consts;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Media;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converter to create resource(s) for additional area selection list items.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SiCAcqAddAreaToResourceConverter : SiCTileResourceConverterBase
    {
        #region Methods

        /// <inheritdoc/>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            SiCSelectionListItemAutoModel item = value as SiCSelectionListItemAutoModel;
            if (item == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // AreaType is read once and shared by every branch. An area type whose string form is
            // X gives the image key IDI_X80 and the label key IDS_X.
            object areaType = item.GetProperty("AreaType");
            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_" + areaType + "80");
            }
            if (targetType == typeof(ImageSource))
            {
                // The key is tried as a brush first, and that brush's ImageSource is returned.
                // FindImageSource is asked only when the brush lookup yields null.
                ImageBrush result = FindImageBrush("IDI_" + areaType + "80");
                if (result != null)
                {
                    return result.ImageSource;
                }
                else
                {
                    return FindImageSource("IDI_" + areaType + "80");
                }
            }
            if (targetType == typeof(string))
            {
                // Only the label branch checks for a null area type. A null here falls through to
                // UnsetValue.
                if (areaType != null)
                {
                    return FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_" + areaType, "");
                }
            }

            return DependencyProperty.UnsetValue;
        }
        #endregion
    }
}
