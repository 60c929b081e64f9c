/*
 * Supplies resources for multi-unit abutment selection list items. Every item uses the same icon,
 * with two sizes. Brush targets always get IDI_MultiUnitAbutment80. Image source targets get the
 * 45 variant when the parameter is Small and the 80 variant otherwise. String targets return an
 * automation ID built from MultiUnitAbutmentID, or the string form of MultiUnitAbutmentName. The
 * result starts as DependencyProperty.UnsetValue and stays that way for a null value, an item of
 * another type, a null name or an unhandled target type.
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
    /// Converter to create resource(s) for multi-unit abutment selection list items.
    /// </summary>
    public class SiCMultiUnitAbutmentToResourceConverter : SiCTileResourceConverterBase
    {
        #region Methods

        /// <inheritdoc/>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Each branch overwrites this initial UnsetValue only when it finds something. A
            // failed lookup therefore returns UnsetValue or null, depending on what the find
            // helper gave back.
            object result = DependencyProperty.UnsetValue;;
            if (value != null)
            {
                SiCSelectionListItemAutoModel item = value as SiCSelectionListItemAutoModel;
                if (item != null)
                {
                    // The Brush test stands apart from the if/else-if chain below. A Brush target
                    // matches neither branch of that chain, so this result is kept, and the
                    // parameter is ignored for brushes.
                    if (targetType == typeof(Brush))
                    {
                            result = FindImageBrush("IDI_MultiUnitAbutment80");
                    }

                    if (targetType == typeof(ImageSource))
                    {
                        // Only the exact parameter Small selects the 45 variant. A null parameter,
                        // AutomationID or any other value falls to the 80 variant.
                        if (parameter != null && parameter.Equals("Small"))
                        {
                            // In both sizes the key is tried as a brush first and its ImageSource
                            // reused. A direct image source lookup on the same key is the fallback
                            // when no brush is found.
                            ImageBrush image = FindImageBrush("IDI_MultiUnitAbutment45");
                            if (image != null)
                            {
                                result = image.ImageSource;
                            }
                            else
                            {
                                result = FindImageSource("IDI_MultiUnitAbutment45");
                            }
                        }
                        else
                        {
                            ImageBrush image = FindImageBrush("IDI_MultiUnitAbutment80");
                            if (image != null)
                            {
                                result = image.ImageSource;
                            }
                            else
                            {
                                result = FindImageSource("IDI_MultiUnitAbutment80");
                            }
                        }
                    }
                    else if (targetType == typeof(string))
                    {
                        if (parameter != null && parameter.Equals("AutomationID"))
                        {
                            // For example, a MultiUnitAbutmentID of 12 gives
                            // MultiUnitAbutment_ID12. A null ID gives MultiUnitAbutment_ID,
                            // because String.Format writes null arguments as empty text.
                            result = String.Format("MultiUnitAbutment_ID{0}", item.GetProperty("MultiUnitAbutmentID"));
                        }
                        else
                        {
                            Object description = item.GetProperty("MultiUnitAbutmentName");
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
