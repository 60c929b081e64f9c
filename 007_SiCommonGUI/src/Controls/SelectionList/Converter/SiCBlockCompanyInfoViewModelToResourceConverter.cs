using VelleVan.Data;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converter to provide the resources
    /// of a SiCBlockCompanyInfoViewModel instance
    /// </summary>
    public class SiCBlockCompanyInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        #region IValueConverter

        /// <summary>
        /// Block maker tiles. ImageID holds a resource image name; if it is empty the "no
        /// manufacturer" icon is used.
        /// </summary>
        public override object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {            
            // return if value is null
            object returnValue= DependencyProperty.UnsetValue;

            if (value == null)
            {
                return returnValue;
            }

            //Get ViewModel for converter
            SiCBlockCompanyInfoViewModel item = value as SiCBlockCompanyInfoViewModel;
            if (item == null)
            {
                return returnValue;
            }

            // imageID from viewmodel
            //model data is the image name in the resource, not the image id
            string imageID = item.ImageID;

            // Brush
            if (targetType == typeof(Brush))
            {
                // When SetBrushFromGUID finds nothing for a non-empty ImageID, this does not
                // return; it falls through to the checks below and ends in UnsetValue.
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
                    // Normal ImageSource
                    return FindImageBrush("IDI_ManufacturerNone80");
                }
            }
            // ImageSource
            if (targetType == typeof(ImageSource))
            {
                if (!string.IsNullOrEmpty(imageID))
                {
                    //check if GUID is from the integrated resources         
                    ImageBrush sourceImageBrush = SetBrushFromGUID(imageID);
                    if (sourceImageBrush != null)
                    {
                        returnValue= sourceImageBrush.ImageSource; // return resource directly
                    }
                        
                }
                else
                {
                    // Normal ImageSource
                    returnValue= FindImageSource("IDI_ManufacturerNone80");
                }
            }
            // string
            else if (targetType == typeof(string))
            {
                if (parameter != null && parameter.Equals("AutomationID"))
                { 
                    // For example, ID 12 gives "BlockCompany_ID12".
                    returnValue = string.Format("BlockCompany_ID{0}", item.ID);
                }
                else
                {
                    if (item.Name != null)
                        returnValue = item.Name;
                }
            }
            return returnValue;
        }

        #endregion

        #region Methods

        #endregion
    }
}
