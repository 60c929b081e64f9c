/*
 * A list that is itself a list item, so an outer list can group and sort it like any other entry.
 * It has a type, id, title and header, an optional add button, and one List field per element
 * type; reference fields have no initializers and stay null unless filled, so a reader checks each
 * one it uses.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSListInfo : SiSListItemInfoBase
    {
        public List<SiSBlockInfo> m_aBlocks;
        public List<SiSBlockShadeColorInfo> m_aBlockShadeColor;
        /// <summary>
        /// Only a SiSItemInfoBase, so the add button carries just its action, enable, select and
        /// visible flags and highlight.
        /// </summary>
        public SiSItemInfoBase m_addButton;
        public List<SiSDeviceInfo> m_aDevices;
        public List<SiSMaterialClassInfo> m_aMaterialClasses;
        /// <summary>
        /// Material companies use SiSBlockCompanyInfo, the same element type as the block company
        /// list of SiSMessageGUISelectionListData.
        /// </summary>
        public List<SiSBlockCompanyInfo> m_aMaterialCompanies;
        public List<SiSMaterial> m_aMaterials;
        public List<SiSMillStackExportInfo> m_aMillStackExport;
        public List<SiSPortalLabProfileInfo> m_aPortalLabProfiles;
        public List<SiSScanbodyTypeInfo> m_aScanbodyTypes;
        public List<SiSScanObjectInfo> m_aScanObjects;
        public List<SiSSidePanelItemInfo> m_aSidePanelItems;
        public List<SiSTiBaseCompanyInfo> m_aTiBaseCompanies;
        public List<SiSTiBaseInfo> m_aTiBases;
        public List<SiSTiScanInfo> m_aTiScans;
        public List<SiSToolAidAdminItemInfo> m_aToolAidAdminItems;
        public List<SiSToolAidItemInfo> m_aToolAidItems;
        public SiEListType m_eType;
        public string m_sHeader;
        public string m_sId;
        public string m_sTitle;
        /// <summary>
        /// Layout flags are nullable, so each can be left unset separately.
        /// </summary>
        public bool? m_tsIsIndented;
        public bool? m_tsIsSeparatedFromBottomGroup;
        public bool? m_tsIsSeparatedFromTopGroup;
        public bool? m_tsIsSeparatorHidden;
    }
}
