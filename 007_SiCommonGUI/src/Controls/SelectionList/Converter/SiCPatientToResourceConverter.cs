/*
 * Produces the patient tile's icon and text for a selection-list item. Every item gets the same
 * "IDI_Patient80" image, whatever its data. String bindings get either the external patient ID as
 * automation ID, or a display text that SiCPatientHelper builds from last name, first name, date
 * of birth and ID. A null or foreign value and unsupported target types return
 * DependencyProperty.UnsetValue.
 */
using System;
using System.Windows;
using SiCommonGUI.Helpers;
using FenraNo.Controls.SelectionList;
using System.Windows.Media;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCPatientToResourceConverter : SiCTileResourceConverterBase
    {

        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // The item's data is only read in the String branch; the image branches check the item
            // just to reject foreign values.
            SiCSelectionListItemAutoModel Item = value as SiCSelectionListItemAutoModel;
            if (Item == null)
            {
                return DependencyProperty.UnsetValue;
            }

            if (targetType == typeof(Brush))
            {
                return FindImageBrush("IDI_Patient80");

            }
            else if (targetType == typeof(ImageSource))
            {
                ImageBrush brush = FindImageBrush("IDI_Patient80");
                if (brush != null)
                {
                    return brush.ImageSource;
                }
                else
                {
                    return FindImageSource("IDI_Patient80");
                }
            }
            else if (targetType == typeof(String))
            {
                if (parameter != null && parameter.Equals("AutomationID"))
                {
                    // A missing or non-string ExtId gives an empty automation ID.
                    String patientID = Item.GetProperty("ExtId") as String;
                    return patientID ?? string.Empty;
                }
                else
                {
                    // Each field is read with "as String", so any non-string value reaches the
                    // helper as null.
                    String lastName = Item.GetProperty("LastName") as String;
                    String firstName = Item.GetProperty("FirstName") as String;
                    String dateOfBirth = Item.GetProperty("DateOfBirth") as String;
                    String patientID = Item.GetProperty("ExtId") as String;
                    // The default display type is passed, so every patient tile uses the helper's
                    // formatting for that default value.
                    return SiCPatientHelper.GetPatientInfoToDisplay(lastName, firstName, dateOfBirth, patientID, default(SiEDisplayType));
                }

            }

            return DependencyProperty.UnsetValue;
        }
    }
}
