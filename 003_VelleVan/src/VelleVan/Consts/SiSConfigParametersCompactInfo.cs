/*
 * Compact form of a parameter group for one task: task and group ids, the preset list, and
 * nullable flags for preset creation, configuration mode, split, license, apply to all, jaw side,
 * denture parameters and hiding the preset list.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSConfigParametersCompactInfo : SiSListItemInfoBase
    {
        public SiEConfigParameterTask m_eTaskID;
        public SiEParameterGroup m_eParameterGroup;
        public bool? m_tsUserCanCreatePreset;
        public List<SiSParameterPresetCompactInfo> m_PresetList;
        public bool? m_tsIsInConfiguration;
        public bool? m_tsIsSplitted;
        public bool? m_tsHasExtendedLicense;
        public bool? m_tsShowApplyToAll;
        public bool? m_tsApplyToAll;
        public bool? m_tsIsOnUpperJaw;
        public bool? m_tsHasDentureBiogenericParameters;
        public bool? m_tsHasDentureDatabaseParameters;
        public bool? m_tsHidePresetList;
    }
}
