/*
 * Provides the main picture and caption of a block tile. A non-empty ImageID is handed to
 * SetBrushFromGUID, and the resulting brush, or that brush's ImageSource, is returned. A null
 * result there ends in UnsetValue rather than a default icon. An empty ImageID falls back to a
 * fixed icon chosen by IsRonde. String targets give item.ID as text for the "AutomationID"
 * parameter and the item's name otherwise.
 */
using SiCommonGUI.ViewModel.Data;
using System;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converter to provide the resources
    /// of a SiCBlockInfoViewModel instance
    /// </summary>
    public class SiCBlockInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        #region IValueConverter

        public override object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // Null input, and any object that is not a SiCBlockInfoViewModel, ends the conversion
            // with UnsetValue before any lookup.
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            SiCBlockInfoViewModel item = value as SiCBlockInfoViewModel;

            if (item == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // imageID from viewmodel
            // model data is the image name in the resource, not the image id
            string imageID = item.ImageID;

            // IsRonde matters only when ImageID is empty; when an ImageID is present, the GUID
            // resource decides the picture.
            bool isRonde = item.IsRonde;

            // Brush
            if (targetType == typeof(Brush))
            {
                if (!string.IsNullOrEmpty(imageID))
                {
                    //check if GUID is from the integrated resources         
                    ImageBrush sourceImageBrush = SetBrushFromGUID(imageID);
                    if (sourceImageBrush != null)
                    {
                        return sourceImageBrush; // return resource directly
                    }
                }
                else
                {
                    // These Brush keys carry the "80" suffix while the ImageSource keys below do
                    // not, so the two targets resolve different resource entries.
                    if (isRonde == true)
                        return FindImageBrush("IDI_Ronde80");
                    else
                        return FindImageBrush("IDI_Block80");
                }
            }
            // ImageSource
            else if (targetType == typeof(ImageSource))
            {
                if (!string.IsNullOrEmpty(imageID))
                {
                    //check if GUID is from the integrated resources         
                    ImageBrush sourceImageBrush = SetBrushFromGUID(imageID);
                    if (sourceImageBrush != null)
                    {
                        return sourceImageBrush.ImageSource; // return resource directly
                    }
                }
                else
                {
                    if (isRonde == true)
                        return FindImageSource("IDI_Ronde");
                    else
                        return FindImageSource("IDI_Block");
                }
            }
            // string
            else if (targetType == typeof(string))
            {
                if (parameter != null && parameter.Equals("AutomationID"))
                {
                    return item.ID.ToString();
                }
                else
                {
                    // A null Name falls through to the final UnsetValue.
                    if (item.Name != null)
                        return item.Name;
                }
            }
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
