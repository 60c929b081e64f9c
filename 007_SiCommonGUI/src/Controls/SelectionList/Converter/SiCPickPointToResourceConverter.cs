/*
 * Supplies text for pick point selection list items; only string targets are handled. With the
 * AutomationID parameter it returns the uiID property. Otherwise it builds a label from the name,
 * the X and Y positions and the color type. Every other target type, a null value or an item of
 * another type give DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converter to create resoucre for SiCPickPointSelectionListItem.
    /// </summary>
    public class SiCPickPointToResourceConverter : SiCTileResourceConverterBase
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

            if (targetType == typeof (string))
            {
                if (parameter != null && parameter.Equals("AutomationID"))
                {
                    // A uiID that is missing or not a string becomes an empty string, so
                    // automation never receives null.
                    return (item.GetProperty("uiID") as string) ?? string.Empty;
                }
                
                // Each property is read with an as cast, so a value that is not a string becomes
                // null. String concatenation writes a null as empty text, so the label is still
                // built.
                string name = item.GetProperty("m_sName") as string;
                string x = item.GetProperty("m_uiPositionX") as string;
                string y = item.GetProperty("m_uiPositionY") as string;
                string color = item.GetProperty("m_sColorType") as string;

                // For a name P1, positions 10 and 20 and color Red, the label is P1 (10,20) : Red.
                // If all four values are null, it is ( ,) : with the parts left empty, that is "
                // (,) : ".
                return name + " (" + x + "," + y + ") : " + color; 
            }

            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
