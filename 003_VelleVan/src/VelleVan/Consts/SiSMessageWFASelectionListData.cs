/*
 * Carries the user's answer from a selection list as one flat serializable object: the key and the
 * click type name the event, and a long run of optional fields holds whichever item fits that
 * list. Nothing in the class ties a key to the fields that get filled, so sender and receiver must
 * agree on it. Fields left unused stay null for references and zero for numbers and enums.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// The user's answer to a selection list: the list (selectionListKey), how the item was clicked, and the item of the list's kind.
    /// </summary>
    [Serializable]
    public class SiSMessageWFASelectionListData : SiSItemInfoBase
    {
        /// <summary>
        /// The list the answer comes from; the payload fields below carry no marker of their own,
        /// so this key is what a receiver has to go by.
        /// </summary>
        public SiCSelectionListKey selectionListKey;
        /// <summary>
        /// Reported beside the key, so the same item can be handled differently depending on how it
        /// was clicked.
        /// </summary>
        public SiESelectionClickType selectionClickType;
        /// <summary>
        /// A plain bool, so an answer that never sets it reads as false rather than as unknown.
        /// </summary>
        public bool m_bIsAllowTabChange;
        /// <summary>
        /// Identifier strings that stay null when the answer does not concern them; check for null
        /// before use.
        /// </summary>
        public string m_sCaseID;
        public string m_sUUID;
        public string m_sRestorationElementID;
        /// <summary>
        /// Enum fields default to zero when unset, which cannot be told apart from a chosen member
        /// whose value is zero.
        /// </summary>
        public SiEConfig m_eConfig;
        public SiEDeviceType m_eConfigDeviceType;
        public EDetailLevel m_eDetailLevel;
        public EProcessingMode m_eMaterialProcessing;
        public EMillMode m_eMillMode;
        public EMillOptions m_eMillOptions;
        public EInterfaceRestorationDesignMode m_eDesignMode;
        public EInterfaceRestorationType m_eType;
        /// <summary>
        /// IDs and serial numbers; an unset one holds zero, the same as a real zero value.
        /// </summary>
        public uint m_uiBlockColorID;
        public uint m_uiDeviceSerialNo;
        public uint m_uiMillDeviceSerialNo;
        public uint m_uiScanBodyID;
        public uint m_uiTiBaseCompanyID;
        public uint m_uiTiBaseConnectionID;
        public uint m_uiTiBaseID;
        public uint m_uiTiScanID;
        /// <summary>
        /// The lists have no initializer, so they are null, not empty, until the sender assigns
        /// them.
        /// </summary>
        public List<SiSStackJobInfo> aStackJobInfo;
        public List<SiSStackOrderInfo> aStackOrderInfo;
        public List<SiSCAMJobAutomationInfo> m_JobAutomationInfoList;
        public List<SiSStorageServerItemInfo> m_ServerItemInfoList;
        /// <summary>
        /// From here on each field holds the item object of one kind of list; all are references
        /// and start as null.
        /// </summary>
        public SiSAcqAddAreaInfo m_AcqAddAreaInfo;
        public SiSAcqAreaInfo m_AcqAreaInfo;
        public SiSAcqLiveViewOptionInfo m_AcqLiveViewOptionInfo;
        public SiSAddDeviceInfoResponse m_AddDeviceInfoResponse;
        public SiSAdhesiveCapInfo m_AdhesiveCapInfo;
        public SiSBagelItemInfo m_BagelItemInfo;
        public SiSCAMBlankInfo m_BlankInfo;
        public SiSBlockCompanyInfo m_BlockCompanyInfo;
        public SiSBlockInfo m_BlockInfo;
        public SiSBlockShadeColorInfo m_BlockShadeColorInfo;
        public SiSCaseDetailsOptionInfo m_CaseDetailsOptionInfo;
        public SiSCaseDetailsRestorationInfo m_CaseDetailsRestorationInfo;
        public SiSCaseInfo m_CaseInfo;
        public SiSCerecGuideTypeInfo m_CerecGuideTypeInfo;
        public SiSConfigArchiveInfo m_ConfigArchiveInfo;
        public SiSConfigBlueCamInfo m_ConfigBlueCamInfo;
        public SiSConfigCCTCamInfo m_ConfigCCTCamInfo;
        public SiSConfigELCCamInfo m_ConfigELCCamInfo;
        public SiSConfigGenericMachinesInfo m_ConfigGenericMachineInfo;
        public SiSConfigInEos2Info m_ConfigInEos2Info;
        public SiSConfigInEos2MInfo m_ConfigInEos2MInfo;
        public SiSConfigInEosBlueInfo m_ConfigInEosBlueInfo;
        public SiSConfigOptionInfo m_ConfigOptionInfo;
        public SiSConfigPluginInfo m_ConfigPluginInfo;
        public SiSConfigQCCCamInfo m_ConfigQCCCamInfo;
        public SiSDentineBlockInfo m_DentineBlock;
        public SiSDeviceConfigurationMCL m_DeviceConfigurationMCL;
        public SiSDeviceConfigurationMCXL m_DeviceConfigurationMCXL;
        public SiSConfigDeviceServiceInfo m_DeviceServiceInfo;
        public SiSDockIconPresenter m_DockIconPresenter;
        public SiSDragDropFileInfo m_DragDropFileInfo;
        public SiSExtendedCaseDetailsRestorationElementInfo m_ExtendedCaseDetailsRestorationElementInfo;
        public SiSFeaturePointInfo m_FeaturePointInfo;
        public SiSFilterOptionsItemInfo m_FilterOptionItemInfo;
        public SiSGUIControlInfo m_GUIControlInfo;
        public SiSGenericMachineInfo m_GenericMachineInfo;
        public SiSImplantConnectionTypeInfo m_ImplantConnectionTypeInfo;
        public SiSImplantInfo m_ImplantInfo;
        public SiSListInfo m_ListInfo;
        public SiSMachinePropertyInfo m_MachinePropertyInfo;
        public SiSMaterial m_Material;
        public SiSMaterialClassInfo m_MaterialClass;
        public SiSMillStackExportInfo m_MillStackExportInfo;
        public SiSModelGenBasePlateInfo m_ModelGenBasePlateInfo;
        public SiSMultiUnitAbutmentInfo m_MultiUnitAbutmentInfo;
        public SiSOrthoExportInfo m_OrthoExportInfo;
        public SiSParameterGroupItemInfo m_ParameterGroupItemInfo;
        /// <summary>
        /// SiSParameterSetDTOInfo on the next line holds its own list of SiSConfigParametersInfo,
        /// so parameters can arrive here singly or nested in a set.
        /// </summary>
        public SiSConfigParametersInfo m_ParameterInfo;
        public SiSParameterSetDTOInfo m_ParameterSetDTOInfo;
        public SiSPatient m_PatientInfo;
        public SiSPickPointInfo m_PickPointInfo;
        public SiSPortalLabProfileInfo m_PortalLabProfileInfo;
        public SiSPrintJobInfo m_PrintJobInfo;
        public SiSRecentFileInfo m_RecentFileInfo;
        public SiSScanObjectInfo m_ScanObjectInfo;
        public SiSScanbodyTypeInfo m_ScanbodyTypeInfo;
        public SiSShadeColorInfo m_ShadeColor;
        public SiSShadeGroupInfo m_ShadeGroup;
        public SiSShadeGuideInfo m_ShadeGuide;
        public SiSSidePanelItemInfo m_SidePanelItemInfo;
        public SiSStackAdditionalInfo m_StackAdditionalInfo;
        public SiSStackBlockInfo m_StackBlockInfo;
        public SiSStackLegendInfo m_StackLegendInfo;
        /// <summary>
        /// A single stack order sits here beside the aStackOrderInfo list, so one answer can carry
        /// either form, or both.
        /// </summary>
        public SiSStackOrderInfo m_StackOrderInfo;
        public SiSSystemMenuItemInfo m_SystemMenuItemInfo;
        public SiSThumbnailFilterInfo m_ThumbnailFilterInfo;
        public SiSThumbnailModifyInfo m_ThumbnailModifyInfo;
        public SiSThumbnailOptionsInfo m_ThumbnailOptionsInfo;
        public SiSThumbnailResponseInfo m_ThumbnailResponseInfo;
        public SiSThumbnailSelectInfo m_ThumbnailSelectInfo;
        public SiSToolAidAdminItemInfo m_ToolAidAdminItemInfo;
        public SiSToolAidItemInfo m_ToolAidItemInfo;
        public SiSToothSelectorItemResponseInfo m_ToothSelectorItemResponseInfo;
        public SiSTreatmentStepInfo m_TreatmentStepInfo;
        public SiSViewOptionsItemInfo m_ViewOptionsItemInfo;
        public SiSVolumeInfo m_VolumeInfo;
    }
}
