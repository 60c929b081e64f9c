/*
 * Maps an MCXL device configuration view model to the main resources of its tile, driven by its
 * MCXLType. It supplies a device picture as a brush or image source, a string that is the
 * automation name, a translated model caption or the serial number, and a visibility flag. The
 * string cases are chosen by the converter parameter, while the image and visibility cases ignore
 * it. A wrong value type, an unmapped device type or an unhandled target gives
 * DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using VelleVan.Consts;
using FenraNo.Manager;
using SiCommonGUI.ViewModel.Data;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCDeviceConfigurationMCXLViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        //#################################################################################################################
        #region IValueConverter

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return DependencyProperty.UnsetValue;


            // Only this view model type is handled; anything else, including null, gives
            // UnsetValue.
            SiCommonGUI.ViewModel.Data.SiCDeviceConfigurationMCXLViewModel item = value as SiCommonGUI.ViewModel.Data.SiCDeviceConfigurationMCXLViewModel;
            if (item == null)
                return DependencyProperty.UnsetValue;

            SiEDeviceType templatesElementName = item.MCXLType;

            // Each listed type has its own picture key. An unlisted type leaves this switch and,
            // because no later check matches a Brush target, ends in UnsetValue.
            if (targetType == typeof(Brush))
            {
                switch (templatesElementName)
                {
                    case SiEDeviceType.MCXLCSType: return FindImageBrush("IDI_MCXLCS");
                    case SiEDeviceType.MCXLMillingTop15Type: return FindImageBrush("IDI_MC_XL_HE420");
                    case SiEDeviceType.MCXLLSType: return FindImageBrush("IDI_MCXLLS");
                    case SiEDeviceType.MCXLMillingTop10Type: return FindImageBrush("IDI_MC_XL_LAB15420");
                    case SiEDeviceType.MCXLMillingVAType: return FindImageBrush("IDI_MC_XL_VA420");
                    case SiEDeviceType.MCXLMillingVXType: return FindImageBrush("IDI_MC_XL_VX420");
                    case SiEDeviceType.MCXLPelletFurnaceType: return FindImageBrush("IDI_MC_D12420");
                    case SiEDeviceType.MCXLHighTempFurnaceType: return FindImageBrush("IDI_HTC_Rocket420");
                    case SiEDeviceType.MCXLMillingTop21Type: return FindImageBrush("IDI_MC_XL2_420");
                    case SiEDeviceType.MCXLProfileScannerType: return FindImageBrush("IDI_PC_P17_420");
                }
            }
            // Keys match the brush branch one to one, so a new device type must be added to both
            // switches.
            if (targetType == typeof(ImageSource))
            {
                switch (templatesElementName)
                {
                    case SiEDeviceType.MCXLCSType: return FindImageSource("IDI_MCXLCS");
                    case SiEDeviceType.MCXLMillingTop15Type: return FindImageSource("IDI_MC_XL_HE420");
                    case SiEDeviceType.MCXLLSType: return FindImageSource("IDI_MCXLLS");
                    case SiEDeviceType.MCXLMillingTop10Type: return FindImageSource("IDI_MC_XL_LAB15420");
                    case SiEDeviceType.MCXLMillingVAType: return FindImageSource("IDI_MC_XL_VA420");
                    case SiEDeviceType.MCXLMillingVXType: return FindImageSource("IDI_MC_XL_VX420");
                    case SiEDeviceType.MCXLPelletFurnaceType: return FindImageSource("IDI_MC_D12420");
                    case SiEDeviceType.MCXLHighTempFurnaceType: return FindImageSource("IDI_HTC_Rocket420");
                    case SiEDeviceType.MCXLMillingTop21Type: return FindImageSource("IDI_MC_XL2_420");
                    case SiEDeviceType.MCXLProfileScannerType: return FindImageSource("IDI_PC_P17_420");
                }
            }
            if (targetType == typeof(string))
            {
                // A null parameter, or one other than the three handled names, returns UnsetValue
                // for string targets.
                if (parameter != null)
                {
                    if (parameter.Equals("AutomationID"))
                    {
                        // Uses the enum member name, which stays the same whatever the UI
                        // language.
                        return templatesElementName.ToString();
                    }
                    if (parameter.Equals("MCXLType"))
                    {
                        // Starts empty, so a type missing from the switch below, such as
                        // MCXLMillingTop21Type, returns an empty caption rather than UnsetValue.
                        string description = String.Empty;

                        switch (templatesElementName) 
                        {
                            // Several types share a key: the CS, LS and Top10 variants all show
                            // the "IDS_MCXL" caption.
                            case SiEDeviceType.MCXLCSType: description = SiCLanguageManager.TranslateString("IDS_MCXL", ""); break;
                            case SiEDeviceType.MCXLLSType: description = SiCLanguageManager.TranslateString("IDS_MCXL", ""); break;
                            case SiEDeviceType.MCXLMillingTop15Type: description = SiCLanguageManager.TranslateString("IDS_MCXL_HE", ""); break;
                            case SiEDeviceType.MCXLMillingVAType: description = SiCLanguageManager.TranslateString("IDS_MCXL_VA", ""); break;
                            case SiEDeviceType.MCXLMillingVXType: description = SiCLanguageManager.TranslateString("IDS_MCXL_VX", ""); break;
                            case SiEDeviceType.MCXLMillingTop10Type: description = SiCLanguageManager.TranslateString("IDS_MCXL", ""); break;
                            case SiEDeviceType.MCXLPelletFurnaceType: description = SiCLanguageManager.TranslateString("IDS_DMU", ""); break;
                            case SiEDeviceType.MCXLHighTempFurnaceType: description = SiCLanguageManager.TranslateString("IDS_HTC_Rocket", ""); break;
                            case SiEDeviceType.MCXLProfileScannerType: description = SiCLanguageManager.TranslateString("IDS_PC_P17", ""); break;
                        }

                        // Only a null result from TranslateString falls through to UnsetValue.
                        if (description != null)
                        {
                            return description;
                        }
                    }
                    else if (parameter.Equals("SerialNumber"))
                    {
                        // A null serial number also falls through to UnsetValue.
                        string? serialNumber = item.SerialNumber;
                        if (serialNumber != null)
                        {
                            return serialNumber;
                        }
                    }

                }
            }
            else
            {
                // Reached only when the target is not string. The VA and VX milling types are the
                // only ones whose extra element is shown; all others collapse and take no layout
                // space.
                if (targetType == typeof(Visibility))
                {
                    if (templatesElementName.Equals(SiEDeviceType.MCXLMillingVAType) ||
                        templatesElementName.Equals(SiEDeviceType.MCXLMillingVXType))
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }
                }
            }

            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
