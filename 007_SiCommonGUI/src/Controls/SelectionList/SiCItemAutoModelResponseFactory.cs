/*
 * Picks the response builder for a selection-list item by the item's InitType.
 * CreateResponseBuilder compares InitType against a fixed chain of info types and returns a new
 * builder for the first match. The caller then uses that builder's BuildResponseMessage to copy
 * the item's properties into the response. Each comparison is exact Type equality and every type
 * appears once, so at most one branch can match; the order only changes how many comparisons run.
 * A type outside the chain throws NotImplementedException instead of returning null.
 */
using System;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    internal static class SiCItemAutoModelResponseFactory
    {
        /// <summary>
        /// The item must not be null: InitType is read without a check, so a null item throws
        /// NullReferenceException before any branch runs. Each call allocates a new builder; the
        /// builders defined alongside have no fields, so nothing carries over between calls.
        /// </summary>
        public static SiIItemAutoModelResponseBuilder CreateResponseBuilder(SiCSelectionListItemAutoModel item)
        {
            SiIItemAutoModelResponseBuilder lResponseBuilder;
            
            // Type equality is exact, so an InitType that derives from one of these types matches
            // none of them and ends in the exception at the bottom.
            if (item.InitType == typeof(SiSPatient)) {
                lResponseBuilder = new SiCPatientResponseBuilder();
            }
            else if (item.InitType == typeof(SiSScanbodyTypeInfo)) {
                lResponseBuilder = new SiCScanbodyTypeResponseBuilder();
            }
            else if (item.InitType == typeof(SiSConfigPluginInfo)) {
                lResponseBuilder = new SiCConfigPluginResponseBuilder();
            }
            else if (item.InitType == typeof(SiSTiScanInfo))
            {
                lResponseBuilder = new SiCTiScanResponseBuilder();
            }
            else if (item.InitType == typeof(SiSTiBaseInfo))
            {
                lResponseBuilder = new SiCTiBaseResponseBuilder();
            }
            else if (item.InitType == typeof(SiSTiBaseCompanyInfo))
            {
                lResponseBuilder = new SiCTiBaseCompanyResponseBuilder();
            }
            else if (item.InitType == typeof(SiSConfigOptionInfo))
            {
                lResponseBuilder = new SiCConfigOptionResponseBuilder();
            }
            else if (item.InitType == typeof(SiSConfigInfo))
            {
                lResponseBuilder = new SiCConfigResponseBuilder();
            }
            else if (item.InitType == typeof(SiSParameterGroupItemInfo))
            {
                lResponseBuilder = new SiCParamterGroupResponseBuilder();
            }
            else if (item.InitType == typeof(SiSModelGenBasePlateInfo))
            {
                lResponseBuilder = new SiCModelGenBasePlateResponseBuilder();
            }
            else if (item.InitType == typeof(SiSMaterialProcessing))
            {
                lResponseBuilder = new SiCMaterialProcessingResponseBuilder();
            }
            else if (item.InitType == typeof(SiSMaterial))
            {
                lResponseBuilder = new SiCMaterialResponseBuilder();
            }
            else if (item.InitType == typeof(SiSBlockCompanyInfo))
            {
                lResponseBuilder = new SiCBlockCompanyResponseBuilder();
            }
            else if (item.InitType == typeof(SiSMaterialClassInfo))
            {
                lResponseBuilder = new SiCMaterialClassResponseBuilder();
            }
            else if (item.InitType == typeof(SiSShadeColorInfo))
            {
                lResponseBuilder = new SiCShadeColorResponseBuilder();
            }
            else if (item.InitType == typeof(SiSShadeGroupInfo))
            {
                lResponseBuilder = new SiCShadeGroupResponseBuilder();
            }
            else if (item.InitType == typeof(SiSShadeGuideInfo))
            {
                lResponseBuilder = new SiCShadeGuideResponseBuilder();
            }
            else if (item.InitType == typeof(SiSBlockColorInfo))
            {
                lResponseBuilder = new SiCBlockColorResponseBuilder();
            }
            else if (item.InitType == typeof(SiSMillModeInfo))
            {
                lResponseBuilder = new SiCMillModeResponseBuilder();
            }
            else if (item.InitType == typeof(SiSMillOptionsInfo))
            {
                lResponseBuilder = new SiCMillOptionsResponseBuilder();
            }
            else if (item.InitType == typeof(SiSMillStackExportInfo))
            {
                lResponseBuilder = new SiCMillStackExportResponseBuilder();
            }
            else if (item.InitType == typeof(SiSDeviceInfo)) 
            {
                // SiSDeviceInfo items go to the builder that unboxes SerialNumber as a uint into
                // m_uiMillDeviceSerialNo.
                lResponseBuilder = new SiCDeviceResponseBuilder();
            }
            else if (item.InitType == typeof (SiSConfigDeviceInfo))
            {
                // Config-device items need DeviceSerialNo as a uint and DeviceType, which their
                // builder parses by name into m_eConfigDeviceType.
                lResponseBuilder = new SiCConfigDeviceResponseBuilder();
            }
			else if (item.InitType == typeof(SiSBlockInfo))
			{
				// Block items need ID as a boxed int; their builder fills m_BlockInfo and returns
				// false without an ID.
				lResponseBuilder = new SiCBlockResponseBuilder();
			}
            else if (item.InitType == typeof(SiSDeviceConfigurationMCL))
            {
                // MCL and MCXL get separate builders that read the same string SerialNumber
                // property but write different response fields.
                lResponseBuilder = new SiCDeviceMCLResponseBuilder();
            }
            else if (item.InitType == typeof(SiSDeviceConfigurationMCXL))
            {
                lResponseBuilder = new SiCDeviceMCXLResponseBuilder();
            }
            else if (item.InitType == typeof(SiSAcqAreaInfo))
            {
                // Plain acquisition areas copy only AreaType, while add-area items further down
                // also carry HasContent and reset the thumbnail view option.
                lResponseBuilder = new SiCAcqAreaResponseBuilder();
            }
            else if (item.InitType == typeof(SiSThumbnailInfo))
            {
                lResponseBuilder = new SiCThumbnailResponseBuilder();
            }
            else if (item.InitType == typeof(SiSThumbnailFilterInfo))
            {
                lResponseBuilder = new SiCThumbnailFilterResponseBuilder();
            }
            else if (item.InitType == typeof (SiSThumbnailOptionsInfo))
            {
                lResponseBuilder = new SiCThumbnailOptionsResponseBuilder();
            }
            else if (item.InitType == typeof(SiSThumbnailSelectInfo))
            {
                lResponseBuilder = new SiCThumbnailSelectResponseBuilder();
            }
            else if (item.InitType == typeof(SiSThumbnailModifyInfo))
            {
                lResponseBuilder = new SiCThumbnailModifyResponseBuilder();
            }
            else if (item.InitType == typeof(SiSAcqAddAreaInfo))
            {
                lResponseBuilder = new SiCAcqAddAreaResponseBuilder();
            }
            else if (item.InitType == typeof(SiSConfigInEosBlueInfo))
            {
                // The camera and device config types from here on each map to their own builder;
                // the InEos2 and InEos2M builders need no item properties at all.
                lResponseBuilder = new SiCConfigInEosBlueResponseBuilder();
            }
            else if (item.InitType == typeof(SiSConfigInEos2Info))
            {
                lResponseBuilder = new SiCConfigInEos2ResponseBuilder();
            }
            else if (item.InitType == typeof(SiSConfigInEos2MInfo))
            {
                lResponseBuilder = new SiCConfigInEos2MResponseBuilder();
            }
            else if (item.InitType == typeof(SiSConfigCCTCamInfo))
            {
                lResponseBuilder = new SiCConfigCCTCamResponseBuilder();
            }
            else if (item.InitType == typeof(SiSConfigBlueCamInfo))
            {
                lResponseBuilder = new SiCConfigBlueCamResponseBuilder();
            }
            else if (item.InitType == typeof(SiSAddDeviceInfo))
            {
                // Add-device items produce an empty info regardless of the item's properties.
                lResponseBuilder = new SiCAddDeviceResponseBuilder();
            }
            else if (item.InitType == typeof(SiSCerecGuideTypeInfo))
            {
                lResponseBuilder = new SiCCerecGuideTypeResponseBuilder();
            }
            else if (item.InitType == typeof(SiSOrthoExportInfo))
            {
                lResponseBuilder = new SiCOrthoExportResponseBuilder();
            }
            else if (item.InitType == typeof(SiSScanBodyOnePieceInfo))
            {
                lResponseBuilder = new SiCScanBodyOnePieceResponseBuilder();
            }
            else if (item.InitType == typeof(SiSImplantConnectionTypeInfo))
            {
                lResponseBuilder = new SiCImplantConnectionTypeResponseBuilder();
            }
            else if (item.InitType == typeof(SiSConfigDeviceServiceInfo))
            {
                lResponseBuilder = new SiCConfigDeviceServiceResponseBuilder();
            }
            else if (item.InitType == typeof(SiSImplantInfo))
            {
                lResponseBuilder = new SiCImplantResponseBuilder();
            }
            else if (item.InitType == typeof(SiSMultiUnitAbutmentInfo))
            {
                lResponseBuilder = new SiCMultiUnitAbutementResponseBuilder();
            }
            else if (item.InitType == typeof(SiSAdhesiveCapInfo))
            {
                lResponseBuilder = new SiCAdhesiveCapResponseBuilder();
            }
            else if (item.InitType == typeof(SiSTiBaseConnectionInfo))
            {
                lResponseBuilder = new SiCTiBaseConnectionResponseBuilder();
            }
            else if (item.InitType == typeof(SiSPickPointInfo))
            {
                lResponseBuilder = new SiCPickPointResponseBuilder();
            }
            else
            {
                // The message is empty, so the exception does not name the unmatched type; any
                // caller must expect this throw for an InitType not listed above.
                throw new NotImplementedException("");
            }

            // Always a non-null builder here, since every branch either assigns one or throws.
            return lResponseBuilder;
        }
    }
}
