/*
 * Holds the state of one restoration for the case details view as public fields of a serializable
 * object: id, tooth line, status icon and tooltip, mode and type, material, mill device, shades
 * and which controls show. Most chosen values sit beside a list of available values of the same
 * type. The bool? flags have three states, so null stays apart from false. m_aRestorationElements
 * holds the details of each element.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSCaseDetailsRestorationInfo : SiSListItemInfoBase
    {
        public string m_sRestorationID;
        public bool? m_tsIsDockbarIcon;
        public SiEDockIcon m_eDockIcon;
        public SiEStatusIcon m_eRestorationState;
        public string m_sStatusToolTip;
        public string m_sToothLine;
        public bool? m_tsIsInEditMode;
        public bool? m_tsIsMultiLayer;
        public bool? m_tsIsBridge;
        public bool? m_tsIsGingiva;
        public bool? m_tsIsFullDenture;
        public bool? m_tsIsExpanded;
        public bool? m_tsIsEditVisible;
        public bool? m_tsIsDeleteVisible;
        public bool? m_tsIsApplyVisible;
        public bool? m_tsIsCancelVisible;
        public bool? m_tsIsMultiLayerVisible;
        public bool? m_tsIsGingivaVisible;
        public bool? m_tsIsConnectorDesignModeVisible;
        public bool? m_tsIsReducedView;
        public string m_sDisabledMessage;
        public SiERestorationTypeDesignModeCombination m_eRestorationTypeDesignCombination;
        public bool? m_tsIsMaterialVisible;
        public bool? m_tsIsMaterialCompanyVisible;
        public bool? m_tsIsMaterialClassVisible;
        public SiSBlockCompanyInfo m_materialCompany;
        public SiSMaterial m_material;
        /// <summary>
        /// The top layer pair has the same types as m_materialCompany and m_material and has its
        /// own lists of choices further down.
        /// </summary>
        public SiSBlockCompanyInfo m_topLayerMaterialCompany;
        public SiSMaterial m_topLayerMaterial;
        public SiSMaterialClassInfo m_materialClass;
        public SiSDeviceInfo m_millDevice;
        /// <summary>
        /// Stump and final shade each come as a guide plus a color, and the four shade lists below
        /// match them.
        /// </summary>
        public SiSShadeGuideInfo m_stumpShadeGuide;
        public SiSShadeColorInfo m_stumpShadeColor;
        public SiSShadeGuideInfo m_finalShadeGuide;
        public SiSShadeColorInfo m_finalShadeColor;
        public List<SiSMaterialClassInfo> m_aAvailableMaterialClasses;
        public List<SiSBlockCompanyInfo> m_aAvailableMaterialCompanies;
        public List<SiSMaterial> m_aAvailableMaterials;
        public List<SiSBlockCompanyInfo> m_aAvailableTopLayerMaterialCompanies;
        public List<SiSMaterial> m_aAvailableTopLayerMaterials;
        public List<SiSDeviceInfo> m_aAvailableDevices;
        public bool? m_tsIsDeviceVisible;
        public List<SiSShadeGuideInfo> m_aAvailableStumpShadeGuides;
        public bool? m_tsIsStumpShadeVisible;
        public List<SiSShadeColorInfo> m_aAvailableStumpShadeColors;
        public List<SiSShadeGuideInfo> m_aAvailableFinalShadeGuides;
        public bool? m_tsIsFinalShadeVisible;
        public List<SiSShadeColorInfo> m_aAvailableFinalShadeColors;
        /// <summary>
        /// Chosen connector design mode; m_aAvailableConnectorDesignModes holds values of the same
        /// enum.
        /// </summary>
        public EInterfaceRestorationDesignMode m_connectorDesignMode;
        public List<EInterfaceRestorationDesignMode> m_aAvailableConnectorDesignModes;
        public List<SiSCaseDetailsRestorationElementInfo> m_aRestorationElements;
        public SiEManipulationMode m_eManipulationMode;
    }
}
