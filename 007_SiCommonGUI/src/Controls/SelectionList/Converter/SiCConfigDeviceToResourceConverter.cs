/*
 * Converts a configured-device selection-list item into its tile picture or its caption. The
 * DeviceType name picks the image key, for example IDI_<type>80. For string targets the DeviceName
 * is returned, or, when the parameter is AutomationID, an identifier built from DeviceSerialNo.
 * retObj starts as UnsetValue and is only replaced by a branch that matches, so unmatched targets
 * and non-item values leave the binding unset.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCConfigDeviceToResourceConverter : SiCTileResourceConverterBase
    {
        #region IValueConverter Members
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object retObj = DependencyProperty.UnsetValue;
            if (value != null)
            {
                SiCSelectionListItemAutoModel selectionItem = value as SiCSelectionListItemAutoModel;
                if (selectionItem != null)
                {
                    /// ResourceHandling:
                    /// To get an image in a Style can be done in several way.
                    /// Depending on the targettype of the Binding we return the "ImageBrush" or here we want the image itself
                    /// That is also the reason, why we need some "special" Converters for special resources
                    VelleVan.Consts.SiEDeviceType devType = (VelleVan.Consts.SiEDeviceType)selectionItem.GetProperty("DeviceType");
                    // Both properties are read before the target type is examined. The DeviceType
                    // cast therefore requires that property even for string targets.
                    string devName       = selectionItem.GetProperty("DeviceName") as string;

                    if (targetType == typeof(Brush))
                    {
                        retObj = FindImageBrush("IDI_" + devType.ToString() + "80");
                    }
                    // This if/else is separate from the Brush check, so a Brush target also passes
                    // into the else part below. That part only acts on string targets, so the
                    // brush set above is kept.
                    if (targetType == typeof(ImageSource))
                    {
                        ImageBrush imageBrush = FindImageBrush("IDI_" + devType.ToString() + "80");
                        if (imageBrush != null)
                        {
                            retObj = imageBrush.ImageSource;
                        }
                        else
                        {
                            retObj = FindImageSource("IDI_" + devType.ToString() + "80");
                        }
                    }
                    else
                    {
                        // A null DeviceName leaves string targets unset, including the
                        // AutomationID case.
                        if (targetType == typeof(string))
                        {
                            if (devName != null)
                            {
                                if ((parameter != null) && (parameter.Equals("AutomationID")))
                                {
                                    // The serial number is formatted into the identifier. Serial
                                    // 12 gives "ConfigDevice_ID12", and a null serial gives
                                    // "ConfigDevice_ID".
                                    retObj = String.Format("ConfigDevice_ID{0}", selectionItem.GetProperty("DeviceSerialNo"));
                                }
                                else
                                {
                                    retObj = devName.ToString();
                                }
                            }
                        }
                    }
                    
                }
            }
            return retObj;
        }
        #endregion

    }
     
}
