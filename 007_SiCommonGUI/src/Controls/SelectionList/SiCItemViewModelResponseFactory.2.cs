/*
 * Picks the response builder that fits the runtime type of a selection-list item, so that the item
 * can later be turned into a response for the host. CreateResponseBuilder runs a fixed chain of
 * type checks. It returns a newly created builder for the first check that matches and throws for
 * any item it does not recognise. The factory keeps no state between calls, so each call hands the
 * caller a separate builder instance. Callers therefore need no setup before calling it, and no
 * call order applies.
 */
using System;
using FenraNo.SelectionList;
using SiCommonGUI.Misc;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Static and without fields: nothing is constructed or cached here, and two calls never share
    /// a builder.
    /// </summary>
    static class SiCItemViewModelResponseFactory
    {
        /// <summary>
        /// This Factory will build the response for the given type needed to build reponse to the host.
        /// </summary>
        /// <param name="item">item from which type nedds to be checked</param>
        /// <returns> return a response builder </returns>
        /// <remarks> if add any new selection list item view-models , corresspondingly make changes in factory</remarks>
        public static SiIItemViewModelResponseBuilder CreateResponseBuilder(SiISelectionListItem item)
        {
            // Starts as null but is never returned as null. Every branch below either assigns a
            // builder or throws, so the null only lasts until a type check matches.
            SiIItemViewModelResponseBuilder builder = null;
           
            #region check type and build the response 
                // The checks run from top to bottom and the first match wins, because the is
                // operator also matches derived types. If a listed view-model type derived from a
                // type listed above it, its items would get the earlier type's builder and its own
                // branch would never run. A new type therefore belongs above any type it derives
                // from. For example, an item whose runtime type is SiCPatientViewModel passes the
                // first test and gets a SiCPatientViewModelResponseBuilder without any later test
                // being evaluated. A null item fails every is test, so it reaches the final else
                // just as an unknown type does.
                if (item is SiCPatientViewModel)
                    builder = new SiCPatientViewModelResponseBuilder();

                else if (item is SiCScanbodyTypeInfoViewModel)
                    builder = new SiCScanbodyTypeInfoViewModelResponseBuilder();

                else if (item is SiCConfigPluginInfoViewModel)
                    builder = new SiCConfigPluginInfoViewModelResponseBuilder();

                else if (item is SiCTiScanInfoViewModel)
                    builder = new SiCTiScanInfoViewModelResponseBuilder();

                else if (item is SiCTiBaseInfoViewModel)
                    builder = new SiCTiBaseInfoViewModelResponseBuilder();

                else if (item is SiCTiBaseCompanyInfoViewModel)
                    builder = new SiCTiBaseCompanyInfoViewModelResponseBuilder();
                   
                else if (item is SiCConfigOptionInfoViewModel)
                    builder = new SiCConfigOptionInfoViewModelResponseBuilder();

                else if (item is SiCConfigInfoViewModel)
                    builder = new SiCConfigInfoViewModelResponseBuilder();

                else if (item is SiCParameterGroupItemInfoViewModel)
                    builder = new SiCParameterGroupItemInfoViewModelResponseBuilder();

                else if (item is SiCModelGenBasePlateInfoViewModel)
                    builder = new SiCModelGenBasePlateInfoViewModelResponseBuilder();

                else if (item is SiCMaterialProcessingViewModel)
                    builder = new SiCMaterialProcessingViewModelResponseBuilder();

                else if (item is SiCMaterialViewModel)
                    builder = new SiCMaterialViewModelResponseBuilder();

                else if (item is SiCBlockCompanyInfoViewModel)
                    builder = new SiCBlockCompanyInfoViewModelResponseBuilder();

                else if (item is SiCMaterialClassInfoViewModel)
                    builder = new SiCMaterialClassInfoViewModelResponseBuilder();

                else if (item is SiCShadeColorInfoViewModel)
                    builder = new SiCShadeColorInfoViewModelResponseBuilder();

                else if (item is SiCShadeGroupInfoViewModel)
                    builder = new SiCShadeGroupInfoViewModelResponseBuilder();

                else if (item is SiCShadeGuideInfoViewModel)
                    builder = new SiCShadeGuideInfoViewModelResponseBuilder();

                else if (item is SiCBlockColorInfoViewModel)
                    builder = new SiCBlockColorInfoViewModelResponseBuilder();

                else if (item is SiCMillModeInfoViewModel)
                    builder = new SiCMillModeInfoViewModelResponseBuilder();

                else if (item is SiCMillOptionsInfoViewModel)
                    builder = new SiCMillOptionsInfoViewModelResponseBuilder();

                else if (item is SiCMillStackExportInfoViewModel)
                    builder = new SiCMillStackExportInfoViewModelResponseBuilder();

                else if (item is SiCDeviceInfoViewModel)
                   builder = new SiCDeviceInfoViewModelResponseBuilder();

                else if (item is SiCConfigDeviceInfoViewModel)
                   builder = new SiCConfigDeviceInfoViewModelResponseBuilder();

                else if (item is SiCBlockInfoViewModel)
                    builder = new SiCBlockInfoViewModelResponseBuilder();

                else if (item is SiCDeviceConfigurationMCLViewModel)
                    builder = new SiCDeviceConfigurationMCLViewModelResponseBuilder();

                else if (item is SiCDeviceConfigurationMCXLViewModel)
                    builder = new SiCDeviceConfigurationMCXLViewModelResponseBuilder();

                else if (item is SiCAcqAreaInfoViewModel)
                    builder = new SiCAcqAreaInfoViewModelResponseBuilder();

                else if (item is SiCThumbnailInfoViewModel)
                    builder = new SiCThumbnailInfoViewModelResponseBuilder();

                else if (item is SiCThumbnailFilterInfoViewModel)
                    builder = new SiCThumbnailFilterInfoViewModelResponseBuilder();

                else if (item is SiCThumbnailOptionsInfoViewModel)
                    builder = new SiCThumbnailOptionsInfoViewModelResponseBuilder();

                else if (item is SiCThumbnailSelectInfoViewModel)
                    builder = new SiCThumbnailSelectInfoViewModelResponseBuilder();

                else if (item is SiCThumbnailModifyInfoViewModel)
                    builder = new SiCThumbnailModifyInfoViewModelResponseBuilder();

                else if (item is SiCAcqAddAreaInfoViewModel)
                    builder = new SiCAcqAddAreaInfoViewModelResponseBuilder();

                else if (item is SiCConfigInEosBlueInfoViewModel)
                    builder = new SiCConfigInEosBlueInfoViewModelResponseBuilder();

                else if (item is SiCConfigInEos2InfoViewModel)
                    builder = new SiCConfigInEos2InfoViewModelResponseBuilder();

                else if (item is SiCConfigInEos2MInfoViewModel)
                   builder = new SiCConfigInEos2MInfoViewModelResponseBuilder();

                else if (item is SiCConfigCCTCamInfoViewModel)
                    builder = new SiCConfigCCTCamInfoViewModelResponseBuilder();

                else if (item is SiCConfigQCCCamInfoViewModel)
                    builder = new SiCConfigQCCCamInfoViewModelResponseBuilder();

                else if (item is SiCConfigBlueCamInfoViewModel)
                    builder = new SiCConfigBlueCamInfoViewModelResponseBuilder();

                else if (item is SiCAddDeviceInfoViewModel)
                    builder = new SiCAddDeviceInfoViewModelResponseBuilder();

                else if (item is SiCCerecGuideTypeInfoViewModel)
                    builder = new SiCCerecGuideTypeInfoViewModelResponseBuilder();

                else if (item is SiCScanBodyOnePieceInfoViewModel)
                    builder = new SiCScanBodyOnePieceInfoViewModelResponseBuilder();

                else if (item is SiCImplantConnectionTypeInfoViewModel)
                    builder = new SiCImplantConnectionTypeInfoViewModelResponseBuilder();

                else if (item is SiCConfigDeviceServiceInfoViewModel)
                    builder = new SiCConfigDeviceServiceInfoViewModelResponseBuilder();

                else if (item is SiCImplantInfoViewModel)
                    builder = new SiCImplantInfoViewModelResponseBuilder();

                else if (item is SiCMultiUnitAbutmentInfoViewModel)
                    builder = new SiCMultiUnitAbutementInfoViewModelResponseBuilder();

                else if (item is SiCAdhesiveCapInfoViewModel)
                    builder = new SiCAdhesiveCapInfoViewModelResponseBuilder();

                else if (item is SiCTiBaseConnectionInfoViewModel)
                    builder = new SiCTiBaseConnectionInfoViewModelResponseBuilder();

                else if (item is SiCOrthoExportInfoViewModel)
                    builder = new SiCOrthoExportInfoViewModelResponseBuilder();

                else if (item is SiCPickPointInfoViewModel)
                    builder = new SiCPickPointInfoViewModelResponseBuilder();

                else
                    throw new NotImplementedException("");
            #endregion
            
            // Reached only after one branch has matched, so the returned builder is always a new,
            // non-null instance. Unknown or null items never get here because they throw
            // NotImplementedException instead. Callers must either handle that exception or pass
            // only the view-model types listed above. Supporting a new item type takes both a new
            // branch and a matching builder class; without the branch, its items would throw here
            // at runtime.
            return builder;
        }
    }
}
