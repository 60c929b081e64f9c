/*
 * Turns one of three tile view models into an image brush, an image source or a display text for a
 * selection list. Each branch reads one value from its view model: VatType for cartridge and
 * printer view models, WashTankType for the IPA container. For images it looks up the key "IDI_"
 * plus that value through the base-class helpers. For text it translates the key "IDS_" plus that
 * value through the language manager. A parameter of "AutomationID" returns the raw value name
 * instead of the translation, and any unmatched view model or target type yields
 * DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using FenraNo.Configurations;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Konvertiert ein ViewModel in die entsprechende Grafik-Ressource bzw. den übersetzten Text
    /// </summary>
    public class SiCCAMPrintMediaViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // UnsetValue makes the WPF binding use its fallback value instead of showing an empty
            // result.
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }
            if (value is SiCommonGUI.ViewModel.Data.SiCCAMCartridgeCombinationInfoViewModel)
            {
                var cartridgeViewModel = value as SiCommonGUI.ViewModel.Data.SiCCAMCartridgeCombinationInfoViewModel;
                var vatType = cartridgeViewModel.VatType;
                if (targetType == typeof(Brush))
                {
                    // The key is built from the value's text, so a VatType whose ToString() gives
                    // A looks up "IDI_A".
                    return FindImageBrush(String.Format("IDI_{0}",vatType));
                }
                else if (targetType == typeof(System.Windows.Media.ImageSource))
                {
                    return FindImageSource(String.Format("IDI_{0}", vatType));
                }
                else if (targetType == typeof(string))
                {                    
                    // The untranslated name is returned here, so automation ids stay the same
                    // whatever language is active.
                    if (parameter != null && parameter.Equals("AutomationID"))
                    {
                        return vatType.ToString();
                    }
                    var res = FenraNo.Manager.SiCLanguageManager.TranslateString(
                                        "IDS_" + vatType.ToString(), "");
                    // A null translation becomes an empty string, so the bound text never receives
                    // null.
                    return res ?? String.Empty;
                }
            }
            else if (value is SiCommonGUI.ViewModel.Data.SiCCAMIpaContainerInfoViewModel)
            {
                var ipaViewModel = value as SiCommonGUI.ViewModel.Data.SiCCAMIpaContainerInfoViewModel;
                // This branch keys its resources on the wash tank type rather than on a VatType.
                var IpaType = ipaViewModel.WashTankType;
                if (targetType == typeof(Brush))
                {
                    return FindImageBrush(String.Format("IDI_{0}", IpaType));
                }
                else if (targetType == typeof(System.Windows.Media.ImageSource))
                {
                    return FindImageSource(String.Format("IDI_{0}", IpaType));
                }
                else if (targetType == typeof(string))
                {
                    if (parameter != null && parameter.Equals("AutomationID"))
                    {
                        return IpaType.ToString();
                    }

                    var res = FenraNo.Manager.SiCLanguageManager.TranslateString(
                                        "IDS_" + IpaType.ToString(), "");
                    return res ?? String.Empty; ;
                }

            }
            else if (value is SiCPrinterPopupViewModel)
            {
                var printerTypeViewModel = value as SiCPrinterPopupViewModel;
                // This branch builds its keys with the same "IDI_" and "IDS_" prefixes as the
                // cartridge branch.
                var vatType = printerTypeViewModel.VatType;
                if (targetType == typeof(Brush))
                {
                    return FindImageBrush(String.Format("IDI_{0}", vatType));
                }
                else if (targetType == typeof(System.Windows.Media.ImageSource))
                {
                    return FindImageSource(String.Format("IDI_{0}", vatType));
                }
                else if (targetType == typeof(string))
                {
                    if (parameter != null && parameter.Equals("AutomationID"))
                    {
                        return vatType.ToString();
                    }

                    var res = FenraNo.Manager.SiCLanguageManager.TranslateString(
                                        "IDS_" + vatType.ToString(), "");
                    return res ?? String.Empty; ;
                }

            }
            // Reached for any other view model type, and for any target type other than Brush,
            // ImageSource or string.
            return DependencyProperty.UnsetValue;
        }
    }
}
