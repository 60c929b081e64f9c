/*
 * Picks the resource converter that matches a selection list item's InitType. Each branch tests
 * exact type equality against one info type and returns a new converter instance, so no instance
 * is shared between items or calls. Every listed type appears once, so the order of the branches
 * does not change which converter is chosen; it only changes how many comparisons run. A type that
 * is not listed throws NotImplementedException, which means every item type shown in a selection
 * list needs a branch here.
 */
using VelleVan.Consts;
using System;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// General adapter to create resource converter.
    /// </summary>
    internal static class SiCItemAutoModelToResourceConverterFactory
    {
        #region Methods

        /// <summary>
        /// Create new resource converter.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <returns>Resource converter.</returns>
        public static SiIItemAutoModelToResourceConverter CreateConverter(SiCSelectionListItemAutoModel item)
        {
            // No initializer is needed: every branch either assigns a converter or throws, so the
            // variable is always set before the return.
            SiIItemAutoModelToResourceConverter result;

            if (item.InitType == typeof (SiSPatient))
            {
                // Patient items are handled here. The additional resource factory returns null for
                // the same type, so these items get a main converter but no overlay converter.
                result = new SiCPatientToResourceConverter();
            }
            else if (item.InitType == typeof(SiSScanbodyTypeInfo))
            {
                result = new SiCScanbodyTypeToResourceConverter();
            }
            else if (item.InitType == typeof(SiSConfigPluginInfo))
            {
                result = new SiCPluginToResourceConverter();
            }
            else if (item.InitType == typeof(SiSTiScanInfo))
            {
                result = new SiCTiScanToResourceConverter();
            }
            else if (item.InitType == typeof(SiSTiBaseInfo))
            {
                result = new SiCTiBaseToResourceConverter();
            }
            else if (item.InitType == typeof(SiSTiBaseCompanyInfo))
            {
                result = new SiCTiBaseCompanyToResourceConverter();
            }
            else if (item.InitType == typeof(SiSConfigOptionInfo))
            {
                result = new SiCConfigOptionToResourceConverter();
            }
            else if (item.InitType == typeof(SiSConfigInfo))
            {
                result = new SiCConfigToResourceConverter();
            }
            else if (item.InitType == typeof(SiSParameterGroupItemInfo))
            {
                result = new SiCParameterGroupToResourceConverter();
            }
            else if (item.InitType == typeof(SiSModelGenBasePlateInfo))
            {
                result = new SiCModelGenBasePlateToResourceConverter();
            }
            else if (item.InitType == typeof(SiSMaterialProcessing))
            {
                result = new SiCMaterialProcessingToResourceConverter();
            }
            else if (item.InitType == typeof(SiSMaterial))
            {
                result = new SiCMaterialToResourceConverter();
            }
            else if (item.InitType == typeof(SiSBlockCompanyInfo))
            {
                // The converters from here down to SiSBlockColorInfo cover the block company,
                // material class and block color lists. Their Convert methods read properties such
                // as ImageID, UiID, ID, MaterialName and BlockColorID from the item.
                result = new SiCBlockCompanyToResourceConverter();
            }
            else if (item.InitType == typeof(SiSMaterialClassInfo))
            {
                result = new SiCClassInfoToResourceConverter();
            }
            else if (item.InitType == typeof(SiSShadeColorInfo))
            {
                result = new SiCShadeColorToResourceConverter();
            }
            else if (item.InitType == typeof(SiSShadeGroupInfo))
            {
                result = new SiCShadeGroupToResourceConverter();
            }
            else if (item.InitType == typeof(SiSShadeGuideInfo))
            {
                result = new SiCShadeGuideToResourceConverter();
            }
            else if (item.InitType == typeof(SiSMillModeInfo))
            {
                result = new SiCMillModeToResourceConverter();
            }
            else if (item.InitType == typeof(SiSMillOptionsInfo))
            {
                result = new SiCMillOptionsToResourceConverter();
            }
            else if (item.InitType == typeof(SiSMillStackExportInfo))
            {
                result = new SiCMillStackExportToResourceConverter();
            }
            else if (item.InitType == typeof(SiSBlockColorInfo))
            {
                result = new SiCBlockColorToResourceConverter();
            }
            else if (item.InitType == typeof (SiSDeviceInfo))
            {
                result = new SiCDeviceToResourceConverter();
            }
            else if (item.InitType == typeof(SiSConfigDeviceInfo))
            {
                result = new SiCConfigDeviceToResourceConverter();
            }
            else if (item.InitType == typeof (SiSBlockInfo))
            {
                // A block item also receives SiCBlockToAdditionalResourceConverter from the
                // additional factory. The two converters are looked up independently for the same
                // item.
                result = new SiCBlockToResourceConverter();
            }
            else if (item.InitType == typeof (SiSDeviceConfigurationMCL))
            {
                result = new SiCDeviceMCLToResourceConverter();
            }
            else if (item.InitType == typeof (SiSDeviceConfigurationMCXL))
            {
                result = new SiCDeviceMCXLToResourceConverter();
            }
            else if (item.InitType == typeof(SiSAcqAreaInfo))
            {
                // Acquisition area items and additional acquisition area items get separate
                // converters. The first builds image keys without the 80 suffix, and the second
                // builds them with it.
                result = new SiCAcqAreaToResourceConverter();
            }
            else if (item.InitType == typeof(SiSThumbnailInfo))
            {
                result = new SiCThumbnailToResourceConverter();
            }
            else if (item.InitType == typeof(SiSThumbnailModifyInfo))
            {
                result = new SiCThumbnailModifyToResourceConverter();
            }
            else if (item.InitType == typeof(SiSThumbnailFilterInfo))
            {
                result = new SiCThumbnailFilterToResourceConverter();
            }
            else if (item.InitType == typeof(SiSThumbnailOptionsInfo))
            {
                result = new SiCThumbnailOptionsToResourceConverter();
            }
            else if (item.InitType == typeof(SiSThumbnailSelectInfo))
            {
                result = new SiCThumbnailSelectToResourceConverter();
            }
            else if (item.InitType == typeof(SiSAcqAddAreaInfo))
            {
                result = new SiCAcqAddAreaToResourceConverter();
            }
            else if (item.InitType == typeof(SiSConfigBlueCamInfo))
            {
                result = new SiCConfigBlueCamToResourceConverter();
            }
            else if (item.InitType == typeof(SiSConfigCCTCamInfo))
            {
                result = new SiCConfigCCTCamToResourceConverter();
            }
            else if (item.InitType == typeof(SiSConfigInEos2Info))
            {
                result = new SiCConfigInEos2ToResourceConverter();
            }
            else if (item.InitType == typeof(SiSConfigInEos2MInfo))
            {
                result = new SiCConfigInEos2MToResourceConverter();
            }
            else if (item.InitType == typeof(SiSConfigInEosBlueInfo))
            {
                result = new SiCConfigInEosBlueToResourceConverter();
            }
            else if (item.InitType == typeof(SiSAddDeviceInfo))
            {
                // The converter created here answers DependencyProperty.UnsetValue for every
                // value, target type and parameter. Add-device items therefore get no image or
                // label from this converter.
                result = new SiCAddDeviceToResourceConverter();
            }
            else if (item.InitType == typeof(SiSCerecGuideTypeInfo))
            {
                result = new SiCCerecGuideTypeToResourceConverter();
            }
            else if (item.InitType == typeof(SiSScanBodyOnePieceInfo))
            {
                result = new SiCScanBodyOnePieceToResourceConverter();
            }
            else if (item.InitType == typeof(SiSImplantConnectionTypeInfo))
            {
                result = new SiCImplantConnectionTypeToResourceConverter();
            }
            else if (item.InitType == typeof(SiSImplantInfo))
            {
                result = new SiCImplantToResourceConverter();
            }
            else if (item.InitType == typeof(SiSMultiUnitAbutmentInfo))
            {
                // This converter reads MultiUnitAbutmentID and MultiUnitAbutmentName, and it picks
                // a 45-size icon when the parameter is Small.
                result = new SiCMultiUnitAbutmentToResourceConverter();
            }
            else if (item.InitType == typeof(SiSAdhesiveCapInfo))
            {
                result = new SiCAdhesiveCapToResourceConverter();
            }
            else if (item.InitType == typeof(SiSTiBaseConnectionInfo))
            {
                result = new SiCTiBaseConnectionToResourceConverter();
            }
            else if (item.InitType == typeof(SiSOrthoExportInfo))
            {
                // This converter unboxes the item's ItemFunction property to
                // SiEOrthoExportItemFunction, so items of this type must carry that enum value.
                result = new SiCOrthoExportToResourceConverter();
            }
            else if (item.InitType == typeof(SiSPickPointInfo))
            {
                // This converter builds its label from string-typed properties named with an m_
                // prefix, plus uiID for automation.
                result = new SiCPickPointToResourceConverter();
            }
            else
            {
                // Reaching this branch means the item's InitType has no converter. The exception
                // message is empty, so the type name does not appear in it.
                throw new NotImplementedException("");
            }
            return result;
        }

        #endregion
    }
}
