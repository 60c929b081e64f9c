/*
 * Describes a block's colors in three layers, top, center and bottom, each a list of shade colors,
 * plus incisal and cervical deviation values with enable flags and an incisal edge range.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDentineBlockInfo : SiSListItemInfoBase
    {
        public List<SiSBlockShadeColorInfo> m_aTopColors;
        public List<SiSBlockShadeColorInfo> m_aCenterColors;
        public List<SiSBlockShadeColorInfo> m_aBottomColors;
        public SiEColorDeviation m_eIncisalDeviation;
        public SiEColorDeviation m_eCervicalDeviation;
        public bool? isIncisalDeviationEnabled;
        public bool? isCervicalDeviationEnabled;
        public bool? isIncisalEdgeEnabled;
        public SiSRangeInfo m_riIncisalEdge;
    }
}
