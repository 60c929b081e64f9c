/*
 * Picks the response builder for a selection-list item from the item's runtime type.
 * CreateResponseBuilder walks a fixed chain of type tests and returns a newly constructed builder
 * for the first test that matches. Any item whose type is not listed makes it throw
 * NotImplementedException. No state is kept between calls, so each call yields a separate builder
 * instance, and two calls for the same item never share one. A new view model type needs its own
 * branch here, or passing it in fails at runtime rather than at compile time.
 */
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;
using System;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Static, so callers need no instance, and the class declares no fields that calls could
    /// share.
    /// </summary>
    internal static class SiCItemViewModelResponseFactory
    {
        /// <summary>
        /// Tests item against each view model type in turn with is, and the first true test decides
        /// the builder. Because is also matches subclasses, the order of the branches decides the
        /// result whenever one listed type derives from another.
        /// </summary>
        static public SiIItemViewModelResponseBuilder CreateResponseBuilder(SiISelectionListItem item)
        {
            // Left without an initial value; the compiler's definite-assignment rule accepts the
            // return only because every branch below either assigns it or throws.
            SiIItemViewModelResponseBuilder responseBuilder;

            // A null item fails this and every later is test, so it reaches the throw at the end.
            if (item is SiCommonGUI.ViewModel.Data.SiCPatientViewModel)
            {
                responseBuilder = new SiCPatientViewModelResponseBuilder();
            }
            else if (item is SiCScanbodyTypeInfoViewModel)
            {
                responseBuilder = new SiCScanbodyTypeInfoViewModelResponseBuilder();
            }
            else if (item is SiCConfigPluginInfoViewModel)
            {
                responseBuilder = new SiCConfigPluginInfoViewModelResponseBuilder();
            }
            else if (item is SiCTiScanInfoViewModel)
            {
                responseBuilder = new SiCTiScanInfoViewModelResponseBuilder();
            }
            else if (item is SiCTiBaseInfoViewModel)
            {
                responseBuilder = new SiCTiBaseInfoViewModelResponseBuilder();
            }
            else if (item is SiCTiBaseCompanyInfoViewModel)
            {
                responseBuilder = new SiCTiBaseCompanyInfoViewModelResponseBuilder();
            }
            else if (item is SiCConfigOptionInfoViewModel)
            {
                // Option config is tested before general config, so if
                // SiCConfigOptionInfoViewModel derives from SiCConfigInfoViewModel, this order is
                // what keeps it away from the general config builder.
                responseBuilder = new SiCConfigOptionInfoViewModelResponseBuilder();
            }
            else if (item is SiCConfigInfoViewModel)
            {
                responseBuilder = new SiCConfigInfoViewModelResponseBuilder();
            }
            else if (item is SiCParameterGroupItemInfoViewModel)
            {
                responseBuilder = new SiCParameterGroupItemInfoViewModelResponseBuilder();
            }
            else if (item is SiCModelGenBasePlateInfoViewModel)
            {
                responseBuilder = new SiCModelGenBasePlateInfoViewModelResponseBuilder();
            }
            else if (item is SiCMaterialProcessingViewModel)
            {
                // Material processing is checked ahead of material, so if either type derives from
                // the other, an instance of the subtype stops at whichever of these two tests
                // comes first.
                responseBuilder = new SiCMaterialProcessingViewModelResponseBuilder();
            }
            else if (item is SiCMaterialViewModel)
            {
                responseBuilder = new SiCMaterialViewModelResponseBuilder();
            }
            else if (item is SiCBlockCompanyInfoViewModel)
            {
                responseBuilder = new SiCBlockCompanyInfoViewModelResponseBuilder();
            }
            else if (item is SiCMaterialClassInfoViewModel)
            {
                responseBuilder = new SiCMaterialClassInfoViewModelResponseBuilder();
            }
            else if (item is SiCShadeColorInfoViewModel)
            {
                responseBuilder = new SiCShadeColorInfoViewModelResponseBuilder();
            }
            else if (item is SiCShadeGroupInfoViewModel)
            {
                responseBuilder = new SiCShadeGroupInfoViewModelResponseBuilder();
            }
            else if (item is SiCShadeGuideInfoViewModel)
            {
                responseBuilder = new SiCShadeGuideInfoViewModelResponseBuilder();
            }
            else if (item is SiCBlockColorInfoViewModel)
            {
                // A SiCBlockColorInfoViewModel reaches this as the eighteenth test, provided it
                // derives from none of the seventeen types tested above, and gets a new
                // SiCBlockColorInfoViewModelResponseBuilder.
                responseBuilder = new SiCBlockColorInfoViewModelResponseBuilder();
            }
            else if (item is SiCMillModeInfoViewModel)
            {
                responseBuilder = new SiCMillModeInfoViewModelResponseBuilder();
            }
            else if (item is SiCMillOptionsInfoViewModel)
            {
                responseBuilder = new SiCMillOptionsInfoViewModelResponseBuilder();
            }
            else if (item is SiCMillStackExportInfoViewModel)
            {
                responseBuilder = new SiCMillStackExportInfoViewModelResponseBuilder();
            }
            else if (item is SiCDeviceInfoViewModel)
            {
                responseBuilder = new SiCDeviceInfoViewModelResponseBuilder();
            }
            else if (item is SiCConfigDeviceInfoViewModel)
            {
                // This is the type that the ConfigDevice comparer casts to, where the comparer
                // decides which list entry the item matches and this branch decides how its
                // response is built.
                responseBuilder = new SiCConfigDeviceInfoViewModelResponseBuilder();
            }
            else if (item is SiCBlockInfoViewModel)
            {
                responseBuilder = new SiCBlockInfoViewModelResponseBuilder();
            }
            else if (item is SiCDeviceConfigurationMCLViewModel)
            {
                responseBuilder = new SiCDeviceConfigurationMCLViewModelResponseBuilder();
            }
            else if (item is SiCDeviceConfigurationMCXLViewModel)
            {
                responseBuilder = new SiCDeviceConfigurationMCXLViewModelResponseBuilder();
            }
            else if (item is SiCAcqAreaInfoViewModel)
            {
                responseBuilder = new SiCAcqAreaInfoViewModelResponseBuilder();
            }
            else if (item is SiCThumbnailInfoViewModel)
            {
                responseBuilder = new SiCThumbnailInfoViewModelResponseBuilder();
            }
            else if (item is SiCThumbnailFilterInfoViewModel)
            {
                responseBuilder = new SiCThumbnailFilterInfoViewModelResponseBuilder();
            }
            else if (item is SiCThumbnailOptionsInfoViewModel)
            {
                responseBuilder = new SiCThumbnailOptionsInfoViewModelResponseBuilder();
            }
            else if (item is SiCThumbnailSelectInfoViewModel)
            {
                responseBuilder = new SiCThumbnailSelectInfoViewModelResponseBuilder();
            }
            else if (item is SiCThumbnailModifyInfoViewModel)
            {
                responseBuilder = new SiCThumbnailModifyInfoViewModelResponseBuilder();
            }
            else if (item is SiCAcqAddAreaInfoViewModel)
            {
                responseBuilder = new SiCAcqAddAreaInfoViewModelResponseBuilder();
            }
            else if (item is SiCConfigInEosBlueInfoViewModel)
            {
                responseBuilder = new SiCConfigInEosBlueInfoViewModelResponseBuilder();
            }
            else if (item is SiCConfigInEos2InfoViewModel)
            {
                // SiCConfigInEos2MInfoViewModel has its own branch just below, which it can reach
                // only if it does not also pass this test.
                responseBuilder = new SiCConfigInEos2InfoViewModelResponseBuilder();
            }
            else if (item is SiCConfigInEos2MInfoViewModel)
            {
                responseBuilder = new SiCConfigInEos2MInfoViewModelResponseBuilder();
            }
            else if (item is SiCConfigCCTCamInfoViewModel)
            {
                responseBuilder = new SiCConfigCCTCamInfoViewModelResponseBuilder();
            }
            else if (item is SiCConfigQCCCamInfoViewModel)
            {
                responseBuilder = new SiCConfigQCCCamInfoViewModelResponseBuilder();
            }
            else if (item is SiCConfigBlueCamInfoViewModel)
            {
                // The CCT, QCC and blue camera config view models each get a distinct builder,
                // even though the CCT and blue camera comparers match on type alone.
                responseBuilder = new SiCConfigBlueCamInfoViewModelResponseBuilder();
            }
            else if (item is SiCAddDeviceInfoViewModel)
            {
                responseBuilder = new SiCAddDeviceInfoViewModelResponseBuilder();
            }
            else if (item is SiCCerecGuideTypeInfoViewModel)
            {
                responseBuilder = new SiCCerecGuideTypeInfoViewModelResponseBuilder();
            }
            else if (item is SiCScanBodyOnePieceInfoViewModel)
            {
                responseBuilder = new SiCScanBodyOnePieceInfoViewModelResponseBuilder();
            }
            else if (item is SiCImplantConnectionTypeInfoViewModel)
            {
                responseBuilder = new SiCImplantConnectionTypeInfoViewModelResponseBuilder();
            }
            else if (item is SiCConfigDeviceServiceInfoViewModel)
            {
                responseBuilder = new SiCConfigDeviceServiceInfoViewModelResponseBuilder();
            }
            else if (item is SiCImplantInfoViewModel)
            {
                responseBuilder = new SiCImplantInfoViewModelResponseBuilder();
            }
            else if (item is SiCMultiUnitAbutmentInfoViewModel)
            {
                responseBuilder = new SiCMultiUnitAbutementInfoViewModelResponseBuilder();
            }
            else if (item is SiCAdhesiveCapInfoViewModel)
            {
                responseBuilder = new SiCAdhesiveCapInfoViewModelResponseBuilder();
            }
            else if (item is SiCTiBaseConnectionInfoViewModel)
            {
                responseBuilder = new SiCTiBaseConnectionInfoViewModelResponseBuilder();
            }
            else if (item is SiCOrthoExportInfoViewModel)
            {
                responseBuilder = new SiCOrthoExportInfoViewModelResponseBuilder();
            }
            else if (item is SiCPickPointInfoViewModel)
            {
                responseBuilder = new SiCPickPointInfoViewModelResponseBuilder();
            }
            else
            {
                // Unlisted types and null land here, and the exception carries an empty message,
                // so the type that failed is not named in it.
                throw new NotImplementedException("");
            }

            // Reached only from a branch that assigned a new builder, so the returned value is
            // never null and callers need no null check.
            return responseBuilder;
        }
    }
}
