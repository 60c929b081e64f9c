/*
 * Serializable list item that extends the shared list-item base with four enum settings, two tooth
 * numbers, a range and three nullable flags, where null is a third state beside true and false.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSViewOptionsItemInfo : SiSListItemInfoBase
    {
        public SiEViewOptionsAlignment m_eViewOptionsAlignment;
        public SiEViewOptionsItemType m_eViewOptionsItemType;
        public SiEViewOptionsMode m_eViewOptionsMode;
        public SiEViewOptionsType m_eViewOptionsType;
        public bool? m_hasSlider;
        public bool? m_isCompactViewItem;
        public int m_nToothNumber;
        public int m_nToothNumber2nd;
        public SiSRangeInfo m_rangeInfo;
        public bool? m_tsShowBubble;
    }
}
