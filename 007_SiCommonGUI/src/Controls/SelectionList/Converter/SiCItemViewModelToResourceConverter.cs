/*
 * Converts a selection list item to its tile resource in two steps. Convert passes the bound value
 * to the factory, which picks a tile converter by the item's runtime type. Convert then forwards
 * the same value, target type, parameter and culture to that converter's Convert. The factory
 * keeps no state and builds a new converter on each call, so nothing is cached between bindings.
 * Values that are not selection list items, or whose type the factory does not list, produce
 * DependencyProperty.UnsetValue instead of a resource.
 */
using FenraNo.SelectionList;
using SiCommonGUI.ViewModel.Data;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converts a data view model with the tile converter that the factory selects for its type.
    /// </summary>
    public class SiCItemViewModelToResourceConverter : IValueConverter
    {
        /// <summary>
        /// The binding engine calls this whenever the bound item changes. The result is whatever
        /// the chosen converter's Convert returns, so what parameter means depends on that
        /// converter.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value, or any object that does not implement SiISelectionListItem, gives null
            // here, which skips the factory entirely.
            var item = value as SiISelectionListItem;
            // The factory also returns null for an item whose type matches none of its tests.
            var converter = item == null ? null : SiCItemViewModelToResourceConverterFactory.CreateConverter(item);
            // DependencyProperty.UnsetValue tells WPF that the conversion produced nothing, so the
            // binding uses its FallbackValue or the target property's default instead of a null
            // resource.
            return converter == null ? DependencyProperty.UnsetValue : converter.Convert(value, targetType, parameter, culture);
        }

        /// <summary>
        /// Only one-way conversion is supported; a TwoWay or OneWayToSource binding that pushes a
        /// value back ends in this exception.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Selects the tile converter by the view model type; types not listed get none.
    /// </summary>
    static class SiCItemViewModelToResourceConverterFactory
    {
        /// <summary>
        /// Tests the item's runtime type against a fixed list in order; the first matching is-test
        /// wins, and the later tests are not evaluated. Because is also matches derived types, a
        /// listed type that derives from one tested earlier would get the earlier converter, so a
        /// more specific type has to stay above its base.
        /// </summary>
        public static SiIItemViewModelToResourceConverter CreateConverter(SiISelectionListItem item)
        {
            // Stays null when no branch matches, and Convert turns that null into UnsetValue.
            SiIItemViewModelToResourceConverter converter = null;
            // Each branch creates a new converter on every call. The cartridge combination and IPA
            // container branches share SiCCAMPrintMediaViewModelToResourceConverter. The patient
            // test names its namespace explicitly, so it refers to the view model in
            // SiCommonGUI.ViewModel.Data. For example, a SiCMainSceneHintInfoViewModel that no
            // earlier test matches reaches the last branch and gets a
            // SiCMainSceneHintToResourceConverter.
            if (item is SiCAcqAddAreaInfoViewModel) converter = new SiCAcqAddAreaInfoViewModelToResourceConverter();
            else if (item is SiCAcqAreaCalculationInfoViewModel) converter = new SiCAcqAreaCalculationInfoViewModelToResourceConverter();
            else if (item is SiCAcqAreaInfoViewModel) converter = new SiCAcqAreaInfoViewModelToResourceConverter();
            else if (item is SiCAddDeviceInfoViewModel) converter = new SiCAddDeviceInfoViewModelToResourceConverter();
            else if (item is SiCAdhesiveCapInfoViewModel) converter = new SiCAdhesiveCapInfoViewModelToResourceConverter();
            else if (item is SiCBagelItemInfoViewModel) converter = new SiCBagelItemInfoViewModelToResourceConverter();
            else if (item is SiCBlockColorInfoViewModel) converter = new SiCBlockColorInfoViewModelToResourceConverter();
            else if (item is SiCBlockCompanyInfoViewModel) converter = new SiCBlockCompanyInfoViewModelToResourceConverter();
            else if (item is SiCBlockInfoViewModel) converter = new SiCBlockInfoViewModelToResourceConverter();
            else if (item is SiCCerecGuideTypeInfoViewModel) converter = new SiCCerecGuideTypeInfoViewModelToResourceConverter();
            else if (item is SiCConfigBlueCamInfoViewModel) converter = new SiCConfigBlueCamInfoViewModelToResourceConverter();
            else if (item is SiCConfigCCTCamInfoViewModel) converter = new SiCConfigCCTCamInfoViewModelToResourceConverter();
            else if (item is SiCConfigDeviceInfoViewModel) converter = new SiCConfigDeviceInfoViewModelToResourceConverter();
            else if (item is SiCConfigELCCamInfoViewModel) converter = new SiCConfigELCCamInfoViewModelToResourceConverter();
            else if (item is SiCConfigInEos2InfoViewModel) converter = new SiCConfigInEos2InfoViewModelToResourceConverter();
            else if (item is SiCConfigInEos2MInfoViewModel) converter = new SiCConfigInEos2MInfoViewModelToResourceConverter();
            else if (item is SiCConfigInEosBlueInfoViewModel) converter = new SiCConfigInEosBlueInfoViewModelToResourceConverter();
            else if (item is SiCConfigInfoViewModel) converter = new SiCConfigInfoViewModelToResourceConverter();
            else if (item is SiCConfigOptionInfoViewModel) converter = new SiCConfigOptionInfoViewModelToResourceConverter();
            else if (item is SiCConfigPluginInfoViewModel) converter = new SiCConfigPluginInfoViewModelToResourceConverter();
            else if (item is SiCConfigQCCCamInfoViewModel) converter = new SiCConfigQCCCamInfoViewModelToResourceConverter();
            else if (item is SiCDeviceConfigurationMCLViewModel) converter = new SiCDeviceConfigurationMCLViewModelToResourceConverter();
            else if (item is SiCDeviceConfigurationMCXLViewModel) converter = new SiCDeviceConfigurationMCXLViewModelToResourceConverter();
            else if (item is SiCDeviceInfoViewModel) converter = new SiCDeviceInfoViewModelToResourceConverter();
            else if (item is SiCGenericMachineInfoViewModel) converter = new SiCGenericMachineInfoViewModelToResourceConverter();
            else if (item is SiCImplantConnectionTypeInfoViewModel) converter = new SiCImplantConnectionTypeInfoViewModelToResourceConverter();
            else if (item is SiCImplantInfoViewModel) converter = new SiCImplantInfoViewModelToResourceConverter();
            else if (item is SiCMaterialClassInfoViewModel) converter = new SiCMaterialClassInfoViewModelToResourceConverter();
            else if (item is SiCMaterialProcessingViewModel) converter = new SiCMaterialProcessingViewModelToResourceConverter();
            else if (item is SiCMaterialViewModel) converter = new SiCMaterialViewModelToResourceConverter();
            else if (item is SiCMillModeInfoViewModel) converter = new SiCMillModeInfoViewModelToResourceConverter();
            else if (item is SiCMillOptionsInfoViewModel) converter = new SiCMillOptionsInfoViewModelToResourceConverter();
            else if (item is SiCMillStackExportInfoViewModel) converter = new SiCMillStackExportInfoViewModelToResourceConverter();
            else if (item is SiCModelGenBasePlateInfoViewModel) converter = new SiCModelGenBasePlateInfoViewModelToResourceConverter();
            else if (item is SiCMultiUnitAbutmentInfoViewModel) converter = new SiCMultiUnitAbutmentInfoViewModelToResourceConverter();
            else if (item is SiCOrthoExportInfoViewModel) converter = new SiCOrthoExportInfoViewModelToResourceConverter();
            else if (item is SiCParameterGroupItemInfoViewModel) converter = new SiCParameterGroupItemInfoViewModelToResourceConverter();
            else if (item is SiCommonGUI.ViewModel.Data.SiCPatientViewModel) converter = new SiCPatientViewModelToResourceConverter();
            else if (item is SiCPickPointInfoViewModel) converter = new SiCPickPointInfoViewModelToResourceConverter();
            else if (item is SiCScanBodyOnePieceInfoViewModel) converter = new SiCScanBodyOnePieceInfoViewModelToResourceConverter();
            else if (item is SiCScanbodyTypeInfoViewModel) converter = new SiCScanbodyTypeInfoViewModelToResourceConverter();
            else if (item is SiCShadeColorInfoViewModel) converter = new SiCShadeColorInfoViewModelToResourceConverter();
            else if (item is SiCShadeGroupInfoViewModel) converter = new SiCShadeGroupInfoViewModelToResourceConverter();
            else if (item is SiCShadeGuideInfoViewModel) converter = new SiCShadeGuideInfoViewModelToResourceConverter();
            else if (item is SiCThumbnailFilterInfoViewModel) converter = new SiCThumbnailFilterInfoViewModelToResourceConverter();
            else if (item is SiCThumbnailInfoViewModel) converter = new SiCThumbnailInfoViewModelToResourceConverter();
            else if (item is SiCThumbnailModifyInfoViewModel) converter = new SiCThumbnailModifyInfoViewModelToResourceConverter();
            else if (item is SiCThumbnailOptionsInfoViewModel) converter = new SiCThumbnailOptionsInfoViewModelToResourceConverter();
            else if (item is SiCThumbnailSelectInfoViewModel) converter = new SiCThumbnailSelectInfoViewModelToResourceConverter();
            else if (item is SiCTiBaseCompanyInfoViewModel) converter = new SiCTiBaseCompanyInfoViewModelToResourceConverter();
            else if (item is SiCTiBaseInfoViewModel) converter = new SiCTiBaseInfoViewModelToResourceConverter();
            else if (item is SiCTiScanInfoViewModel) converter = new SiCTiScanInfoViewModelToResourceConverter();
            else if (item is SiCCAMCartridgeCombinationInfoViewModel) converter = new SiCCAMPrintMediaViewModelToResourceConverter();
            else if (item is SiCCAMIpaContainerInfoViewModel) converter = new SiCCAMPrintMediaViewModelToResourceConverter();
            else if (item is SiCMainSceneHintInfoViewModel) converter = new SiCMainSceneHintToResourceConverter();
            // Null here means the type is not listed; a new tile view model type needs its own
            // branch in the chain above to get a resource.
            return converter;
        }
    }
}
