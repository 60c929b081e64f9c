/*
 * Converts an MCL device configuration view model into a tile resource. It returns an image brush
 * or image source chosen by its MCLType, or a string that is either the type name or the serial
 * number. Work is done only when the converter parameter is null or "AutomationID". Any other
 * parameter, an unmatched type or target, or a value of the wrong type yields
 * DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCDeviceConfigurationMCLViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        //#################################################################################################################
        #region IValueConverter

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return DependencyProperty.UnsetValue;


            SiCommonGUI.ViewModel.Data.SiCDeviceConfigurationMCLViewModel item = value as SiCommonGUI.ViewModel.Data.SiCDeviceConfigurationMCLViewModel;
            if (item == null)
                return DependencyProperty.UnsetValue;

            SiEDeviceType templatesElementName = item.MCLType;

            // Any other parameter skips every branch and falls to UnsetValue, so the image cases
            // run both for a null parameter and for "AutomationID".
            if (parameter == null || parameter.Equals("AutomationID"))
            {
                if (targetType == typeof(Brush))
                {
                    switch (templatesElementName)
                    {
                        case SiEDeviceType.MCLCSType: return FindImageBrush("IDI_MCLCS");
                        case SiEDeviceType.MCLLSType: return FindImageBrush("IDI_MCLLS");
                    }
                }
                if (targetType == typeof(ImageSource))
                {
                    switch (templatesElementName)
                    {
                        case SiEDeviceType.MCLCSType: return FindImageSource("IDI_MCLCS");
                        case SiEDeviceType.MCLLSType: return FindImageSource("IDI_MCLLS");
                    }
                }
                if (targetType == typeof(string))
                {
                    // Returns the device type name, not a translated caption.
                    if (parameter != null && parameter.Equals("AutomationID"))
                    {
                        return templatesElementName.ToString();
                    }                  
                    // Reached only with a null parameter; a null serial number falls through to
                    // UnsetValue rather than to an empty string.
                    string? TileTitle = item.SerialNumber;
                    if (TileTitle != null)
                    {
                        return TileTitle;
                    }
                }

            }

            // Also the result for an MCL type with no image mapping, whatever the target type.
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
