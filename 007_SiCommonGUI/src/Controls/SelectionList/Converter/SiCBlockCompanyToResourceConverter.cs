using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converter to create resource(s) for SiCBlockCompanySelectionListItem.
    /// </summary>
    public class SiCBlockCompanyToResourceConverter : SiCTileResourceConverterBase
    {
        #region Methods

        /// <inheritdoc/>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Starts as UnsetValue and is overwritten only by a successful branch. Any lookup that
            // finds nothing, or an unhandled target type, therefore returns UnsetValue.
            object result = DependencyProperty.UnsetValue;;
            if (value != null)
            {
                SiCSelectionListItemAutoModel item = value as SiCSelectionListItemAutoModel;
                if (item != null)
                {
                    string imageID = item.GetProperty("ImageID") as string;

                    // The Brush test stands apart from the if/else-if chain below. A Brush target
                    // matches neither branch of that chain, so the value set here is kept.
                    if (targetType == typeof(Brush))
                    {
                        if (!String.IsNullOrEmpty(imageID))
                        {
                            // A non-empty ImageID is resolved through SetBrushFromGUID. If that
                            // returns null, the result stays UnsetValue; there is no fallback to
                            // the manufacturer placeholder, which is used only when ImageID is
                            // null or empty.
                            var image = SetBrushFromGUID(imageID);
                            if (image != null)
                            {
                                result = image;
                            }
                        }
                        else
                        {
                            result = FindImageBrush("IDI_ManufacturerNone80");
                        }
                    }

                    // This follows the same rules as the brush branch. The image source is taken
                    // from the GUID brush, and the IDI_ManufacturerNone80 image source is used
                    // only when ImageID is empty.
                    if (targetType == typeof(ImageSource))
                    {
                        if (!String.IsNullOrEmpty(imageID))
                        {
                            var image = SetBrushFromGUID(imageID);
                            if (image != null)
                            {
                                result = image.ImageSource;
                            }
                        }
                        else
                        {
                            result = FindImageSource("IDI_ManufacturerNone80");
                        }
                    }
                    else if (targetType == typeof(string))
                    {
                        if (parameter != null && parameter.Equals("AutomationID"))
                        {
                            // The automation ID is built from UiID; a UiID of 7 gives
                            // BlockCompany_ID7. String.Format turns a null argument into an empty
                            // string, so a null UiID gives BlockCompany_ID.
                            result = String.Format("BlockCompany_ID{0}", item.GetProperty("UiID"));
                        }
                        else
                        {
                            // When the parameter is not AutomationID, the Name property's string
                            // form becomes the label. A null Name leaves the result at UnsetValue.
                            Object description = item.GetProperty("Name");
                            if (description != null)
                            {
                                result = description.ToString();
                            }
                        }
                    }
                }
            }

            return result;
        }
        #endregion
    }
}
