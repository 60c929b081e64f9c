/*
 * Compact parameter preset: group, IDs, names and a list of SiSParameterValueCompactInfo values
 * that is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSParameterPresetCompactInfo : SiSListItemInfoBase
    {
        public SiEParameterGroup m_eParameterGroup;
        public List<SiSParameterValueCompactInfo> m_ParameterList;
        public string m_sOriginalPresetName;
        public string m_sPresetGroupID;
        public string m_sPresetID;
        public string m_sPresetName;
        /// <summary>
        /// Nullable flags: null means not stated, which is not the same as false.
        /// </summary>
        public bool? m_tsCanBeDeleted;
        public bool? m_tsCanBeRenamed;
        public bool? m_tsIsCaseData;
        public bool? m_tsIsDefault;
        public bool? m_tsIsFactorySetting;
        public bool? m_tsIsReadOnly;
    }
}
