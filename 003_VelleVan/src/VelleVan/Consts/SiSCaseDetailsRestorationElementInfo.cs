/*
 * A serializable list item describes one restoration element in case details: its ID, tooth, last
 * tooth and jaw numbers, and its type, design mode and their combination. For the base plate, scan
 * body type, Ti base and Ti scan, and their companies, it holds the chosen value beside a list of
 * available ones. It also carries stack mode, mold description, material, material company and
 * mill device.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSCaseDetailsRestorationElementInfo : SiSListItemInfoBase
    {
        public string m_sRestorationElementID;
        public int m_nToothNumber;
        public bool? m_tsIsInEditMode;
        public bool? m_tsIsReducedView;
        public bool? m_tsIsDeleteVisible;
        public EInterfaceRestorationType m_eRestorationType;
        public EInterfaceRestorationDesignMode m_eDesignMode;
        public SiERestorationTypeDesignModeCombination m_eRestorationTypeDesignCombination;
        public List<EInterfaceRestorationType> m_aAvailableRestorationTypes;
        public List<EInterfaceRestorationDesignMode> m_aAvailableDesignModes;
        public SiSModelGenBasePlateInfo m_basePlate;
        public SiSScanbodyTypeInfo m_scanbodyType;
        /// <summary>
        /// Both company fields share the SiSTiBaseCompanyInfo type; m_tiScanCompany is the one that
        /// pairs with m_aAvailableTiScanCompanies.
        /// </summary>
        public SiSTiBaseCompanyInfo m_tiBaseCompany;
        public SiSTiBaseCompanyInfo m_tiScanCompany;
        public SiSTiScanInfo m_tiScan;
        public SiSTiBaseInfo m_tiBase;
        /// <summary>
        /// The available lists stay null unless filled, so a reader must handle null as well as
        /// empty.
        /// </summary>
        public List<SiSModelGenBasePlateInfo> m_aAvailableBasePlates;
        public List<SiSTiBaseCompanyInfo> m_aAvailableTiBaseCompanies;
        public List<SiSTiBaseInfo> m_aAvailableTiBases;
        public List<SiSScanbodyTypeInfo> m_aAvailableScanbodyTypes;
        public List<SiSTiBaseCompanyInfo> m_aAvailableTiScanCompanies;
        public List<SiSTiScanInfo> m_aAvailableTiScans;
        public int m_nLastToothNumber;
        /// <summary>
        /// Left unset, this holds 0, which is SiEStackModeType.Ignore.
        /// </summary>
        public SiEStackModeType m_eStackModeType;
        public string m_sMoldDescription;
        public SiSMaterial m_material;
        public SiSBlockCompanyInfo m_materialCompany;
        public SiSDeviceInfo m_millDevice;
        public int m_nJawNumber;
    }
}
