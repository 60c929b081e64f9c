/*
 * Carries one selection list of the core in a single object. The list is named by selectionListKey
 * and placed by parentSelectionListKey, a key filter, its list type, sort type and side panel
 * options, with optionalParameters as string pairs. Its items go in one of many List fields, one
 * per element type; none has an initializer, so unfilled fields stay null and a reader checks each
 * field it handles. Some element types also occur inside SiSListInfo, which aListInfoList holds,
 * so the same kind of item can arrive directly or nested.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// A selection list of the core: its key, kind and sort order, its place (parent list, side panel options), and its items in the list of their kind.
    /// </summary>
    [Serializable]
    public class SiSMessageGUISelectionListData : SiSItemInfoBase
    {
        public SiCSelectionListKey selectionListKey;
        /// <summary>
        /// Same key type as selectionListKey; it names the list this one sits under.
        /// </summary>
        public SiCSelectionListKey parentSelectionListKey;
        public SiEGuiKeyFilter eSelectionListKeyFilter;
        public SiESelectionListType eSelectionListType;
        public SiESelectionListSortType eSortType;
        public SiSSidePanelOptions sidePanelOptions;
        /// <summary>
        /// Extra settings as string key and value pairs, outside the typed fields.
        /// </summary>
        public List<SiSStringKeyValuePair> optionalParameters;
        /// <summary>
        /// Acquisition lists: area calculations, areas, live view options and areas to add.
        /// </summary>
        public List<SiSAcqAreaCalculationInfo> aAcqAreaCalculationList;
        public List<SiSAcqAreaInfo> aAcqAreaList;
        public List<SiSAcqLiveViewOptionInfo> aAcqLiveViewOptionList;
        public List<SiSActionItemInfo> aActionItemInfoList;
        public List<SiSAcqAddAreaInfo> aAddAreaList;
        public List<SiSAddDeviceInfo> aAddDeviceInfoList;
        public List<SiSAdhesiveCapInfo> aAdhesiveCapList;
        public List<SiSBagelItemInfo> aBagelItemList;
        /// <summary>
        /// Block lists; SiSListInfo keeps block and company entries with these same element types.
        /// </summary>
        public List<SiSBlockColorInfo> aBlockColorList;
        public List<SiSBlockCompanyInfo> aBlockCompanyList;
        public List<SiSBlockInfo> aBlockList;
        public List<SiSBridgeElementInfo> aBridgeElementList;
        /// <summary>
        /// Compact and full restoration lists share SiSCaseDetailsRestorationInfo, and both option
        /// lists share SiSCaseDetailsOptionInfo, so the field, not the type, tells them apart.
        /// </summary>
        public List<SiSCaseDetailsRestorationInfo> aCaseDetailsCompactRestorationList;
        public List<SiSCaseDetailsOptionInfo> aCaseDetailsOptionInfoList;
        public List<SiSCaseDetailsRestorationInfo> aCaseDetailsRestorationList;
        public List<SiSCaseDetailsOptionInfo> aCaseDetailsRestorationOptionsList;
        public List<SiSCaseInfo> aCaseList;
        public List<SiSCerecGuideTypeInfo> aCerecGuideTypeList;
        /// <summary>
        /// Configuration lists, one per configured device or setting kind.
        /// </summary>
        public List<SiSConfigArchiveInfo> aConfigArchiveList;
        public List<SiSConfigBlueCamInfo> aConfigBlueCamList;
        public List<SiSConfigCCTCamInfo> aConfigCCTCamList;
        public List<SiSConfigDeviceInfo> aConfigDeviceList;
        public List<SiSConfigGenericMachinesInfo> aConfigGenericMachinesList;
        public List<SiSConfigInEos2Info> aConfigInEos2List;
        public List<SiSConfigInEos2MInfo> aConfigInEos2MList;
        public List<SiSConfigInEosBlueInfo> aConfigInEosBlueList;
        public List<SiSConfigLanguageInfo> aConfigLanguageList;
        public List<SiSConfigInfo> aConfigList;
        public List<SiSConfigOptionInfo> aConfigOptionsList;
        public List<SiSConfigPluginInfo> aConfigPluginList;
        public List<SiSConfigQCCCamInfo> aConfigQCCCamList;
        public List<SiSDentineBlockInfo> aDentineBlockList;
        public List<SiSDesignModeInfo> aDesignModeList;
        public List<SiSDetailLevel> aDetailLevel;
        public List<SiSDeviceConfigurationMCL> aDeviceConfigurationMCL;
        public List<SiSDeviceConfigurationMCXL> aDeviceConfigurationMCXL;
        public List<SiSDeviceInfo> aDeviceList;
        public List<SiSDockIconPresenter> aDockIconPresenterList;
        public List<SiSDragDropResponseInfo> aDragDropResponseList;
        public List<SiSFeaturePointInfo> aFeaturePointList;
        public List<SiSFilterOptionsItemInfo> aFilterOptionItemList;
        /// <summary>
        /// Each SiSGenericMachineInfo here carries its own axis list and slider ranges.
        /// </summary>
        public List<SiSGenericMachineInfo> aGenericMachineList;
        public List<SiSImplantConnectionTypeInfo> aImplantConnectionTypeInfoList;
        public List<SiSImplantInfo> aImplantList;
        public List<SiSSidePanelLabelValueInfo> aLabelValueInfoList;
        /// <summary>
        /// Each SiSListInfo is itself a set of typed lists, so one selection list can hold nested
        /// lists.
        /// </summary>
        public List<SiSListInfo> aListInfoList;
        public List<SiSMainSceneHintInfo> aMainSceneHintInfoList;
        /// <summary>
        /// SiSMaterialClassInfo, SiSMaterial and SiSMaterialProcessing all derive from
        /// SiSListItemInfoBase, so their entries have group ids and sort indexes.
        /// </summary>
        public List<SiSMaterialClassInfo> aMaterialClassList;
        public List<SiSMaterial> aMaterialList;
        public List<SiSMaterialProcessing> aMaterialProcessingList;
        public List<SiSMillModeInfo> aMillModeList;
        public List<SiSMillOptionsInfo> aMillOptionsList;
        /// <summary>
        /// SiSListInfo.m_aMillStackExport uses this same element type.
        /// </summary>
        public List<SiSMillStackExportInfo> aMillStackExportList;
        public List<SiSModelAnalysisItemInfo> aModelAnalysisItemList;
        public List<SiSModelGenBasePlateInfo> aModelGenBasePlateList;
        public List<SiSModelGenLegendInfo> aModelGenLegendList;
        public List<SiSMultiUnitAbutmentInfo> aMultiUnitAbutmentList;
        public List<SiSMultiblockAdapterItemInfo> aMultiblockAdapterItemList;
        public List<SiSOrthoExportInfo> aOrthoExportList;
        public List<SiSParameterGroupItemInfo> aParameterGroup;
        public List<SiSParameterSetDTOInfo> aParameterSetDTOList;
        /// <summary>
        /// Its element type is SiSConfigParametersInfo, the same prefix as the configuration lists
        /// above.
        /// </summary>
        public List<SiSConfigParametersInfo> aParametersList;
        public List<SiSPatient> aPatientList;
        public List<SiSPickPointInfo> aPickPointInfoList;
        public List<SiSRecentFileInfo> aRecentFilesList;
        public List<SiSRestorationElementSelectorInfo> aRestorationElementSelectorList;
        public List<SiSRestorationTypeInfo> aRestorationTypeList;
        public List<SiSScanBodyOnePieceInfo> aScanbodyOnePieceList;
        public List<SiSScanbodyTypeInfo> aScanbodyTypeList;
        public List<SiSShadeColorInfo> aShadeColorList;
        public List<SiSShadeGroupInfo> aShadeGroupList;
        public List<SiSShadeGuideInfo> aShadeGuideList;
        public List<SiSSidePanelItemInfo> aSidePanelItemList;
        /// <summary>
        /// Stack lists: additional data, blocks, jobs, legend and order.
        /// </summary>
        public List<SiSStackAdditionalInfo> aStackAdditionalList;
        public List<SiSStackBlockInfo> aStackBlockList;
        public List<SiSStackJobInfo> aStackJobList;
        public List<SiSStackLegendInfo> aStackLegendList;
        public List<SiSStackOrderInfo> aStackOrderList;
        public List<SiSSystemMenuItemInfo> aSystemMenuItemInfo;
        /// <summary>
        /// Thumbnail lists: filters, thumbnails, modifications, options and selection.
        /// </summary>
        public List<SiSThumbnailFilterInfo> aThumbnailFilterList;
        public List<SiSThumbnailInfo> aThumbnailList;
        public List<SiSThumbnailModifyInfo> aThumbnailModifyList;
        public List<SiSThumbnailOptionsInfo> aThumbnailOptionsList;
        public List<SiSThumbnailSelectInfo> aThumbnailSelectList;
        /// <summary>
        /// The Ti base company, Ti base and Ti scan types also appear in SiSListInfo, so they can
        /// arrive here directly or nested.
        /// </summary>
        public List<SiSTiBaseCompanyInfo> aTiBaseCompanyList;
        public List<SiSTiBaseConnectionInfo> aTiBaseConnectionList;
        public List<SiSTiBaseInfo> aTiBaseList;
        public List<SiSTiScanInfo> aTiScanList;
        /// <summary>
        /// Tool aid lists; SiSListInfo holds the same two element types.
        /// </summary>
        public List<SiSToolAidAdminItemInfo> aToolAidAdminItemList;
        public List<SiSToolAidItemInfo> aToolAidItemList;
        public List<SiSToothInfo> aToothList;
        public List<SiSToothSelectorItemInfo> aToothSelectorList;
        public List<SiSTreatmentStepInfo> aTreatmentStepInfoList;
        public List<SiSViewOptionsItemInfo> aViewOptionsItemList;
        /// <summary>
        /// Last typed list; a new element type needs its own field like those above.
        /// </summary>
        public List<SiSVolumeInfo> aVolumeInfoList;
    }
}
