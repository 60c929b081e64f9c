/*
 * One feature point with name and help text, and an interocular distance range with a nullable
 * flag to show it.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSFeaturePointInfo : SiSListItemInfoBase
    {
        public SiEFeaturePoint m_eFeaturePoint;
        public string m_sFeaturePointName;
        public string m_sHelpText;
        public bool? m_tsShowInterocularDistance;
        public SiSRangeInfo m_InterocularDistance;
    }
}
