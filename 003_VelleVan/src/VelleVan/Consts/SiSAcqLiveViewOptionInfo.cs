/*
 * A serializable list item pairs a live-view option and its text with an optional slider flag and
 * its range.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSAcqLiveViewOptionInfo : SiSListItemInfoBase
    {
        public SiEAcqLiveViewOption m_eOption;
        public string m_sText;
        public bool? m_SliderActive;
        public SiSRangeInfo m_SliderInfo;
    }
}
