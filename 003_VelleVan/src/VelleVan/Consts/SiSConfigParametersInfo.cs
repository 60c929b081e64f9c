/*
 * Describes a parameter set or one parameter: its items, group, visual value and control type,
 * help and header texts, lock and reset flags, an id as a UUID string plus an int, a current index
 * and range data as a list and as a single range.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSConfigParametersInfo : SiSListItemInfoBase
    {
        public List<SiSParameterListItemInfo> m_ItemInfoList;
        public SiEConfigParameters m_eParameters;
        public string m_sDescription;
        public bool? m_bIsUnlockable;
        public bool? m_bIsUnlocked;
        public bool? m_bIsUnlockEnabled;
        public bool? m_bCanBannerFullExpanded;
        public SiEParameterGroup m_eParamterGroup;
        /// <summary>
        /// Typed as the base SiSItemInfoBase, so any derived info object can sit here.
        /// </summary>
        public SiSItemInfoBase m_checkedInfo;
        public SiEParameterVisualValue m_eParameterVisualValue;
        public bool? m_tsIsReadOnly;
        public string m_UUID;
        public int m_ParamID;
        public int m_currIndex;
        public SiEParameterControlType m_eControlType;
        public string m_sHelpText;
        public bool m_bNewParameterMode;
        public List<SiSRangeInfo> m_RangeInfoList;
        public string m_sHeader;
        public bool? m_bIsResetToFactorySettings;
        public SiSRangeInfo m_rangeInfo;
    }
}
