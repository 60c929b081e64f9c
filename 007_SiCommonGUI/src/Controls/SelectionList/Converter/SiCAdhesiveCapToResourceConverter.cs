/*
 * Maps a selection-list item model for an adhesive cap to what a WPF binding asks for: an image
 * brush, a large or small image source, or a display or automation text. The binding's target type
 * picks the branch, and the string parameter picks the size or the kind of text. Images are looked
 * up through the base class's FindImageBrush and FindImageSource. Non-model input, or a target
 * type with no branch, yields DependencyProperty.UnsetValue, which makes the binding fall back to
 * its default.
 */
using System;
using System.Windows;
using FenraNo.Manager;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.Converter;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCAdhesiveCapToResourceConverter : SiCTileResourceConverterBase
    {
        /// <summary>
        /// Convert a given adhesive cap item to the specific resource
        /// </summary>
        /// <param name="value">Value to convert</param>
        /// <param name="targetType">The target type</param>
        /// <param name="parameter">Parameter for image conversion.</param>
        /// <param name="culture">Not used</param>
        /// <returns>Converted value</returns>
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Stays UnsetValue when no branch assigns a result, for example when the name is
            // missing or the target type is not handled.
            object retVal = DependencyProperty.UnsetValue;

            SiCSelectionListItemAutoModel autoModel = value as SiCSelectionListItemAutoModel;
            if (autoModel != null)
            {
                string ImageSizeParameter = parameter as string;
                if (targetType == typeof(Brush))
                {
                    // Brush for selection list items, properties table
                    retVal = base.FindImageBrush("IDI_AdhesiveCap80");
                }
                if (targetType == typeof(ImageSource))
                {
                    // Check Image Size
                    if (ImageSizeParameter != null && ImageSizeParameter.Equals("Small"))
                    {
                        // The "Small" parameter selects the 45 resource. An image brush is
                        // preferred and its ImageSource is taken, with a plain image source lookup
                        // as the fallback when no brush is found.
                        ImageBrush bitmapBrush = base.FindImageBrush("IDI_AdhesiveCap45");
                        if (bitmapBrush != null)
                        {
                            retVal = bitmapBrush.ImageSource;
                        }
                        else
                        {
                            retVal = base.FindImageSource("IDI_AdhesiveCap45");
                        }

                    }
                    else
                    {
                        ImageBrush bitmapBrush = base.FindImageBrush("IDI_AdhesiveCap80");
                        if (bitmapBrush != null)
                        {
                            retVal = bitmapBrush.ImageSource;
                        }
                        else
                        {
                            retVal = base.FindImageSource("IDI_AdhesiveCap80");
                        }
                    }
                }
                else if (targetType == typeof(String))
                {
                    // The "AutomationID" parameter yields a text such as "AdhesiveCap_ID7" when
                    // the item's AdhesiveCapID property is 7; any other parameter returns the
                    // name.
                    if (parameter != null && parameter.Equals("AutomationID"))
                    {
                        retVal = String.Format("AdhesiveCap_ID{0}", autoModel.GetProperty("AdhesiveCapID"));
                    }
                    else
                    {
                        // A missing name leaves the result as UnsetValue rather than an empty
                        // string.
                        object name = autoModel.GetProperty("AdhesiveCapName");
                        if (name != null)
                        {
                            retVal = name.ToString();
                        }
                    }
                }
            }

            return retVal;
        }

    }
}
