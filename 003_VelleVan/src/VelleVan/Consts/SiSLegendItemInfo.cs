/*
 * One legend entry in a list: color ranges and tick marks for its bar, the bar height and width,
 * the legend function, target, type and value color, and description, item id and value text.
 * Orientation and toggle value are nullable bools, so either can be left unset.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSLegendItemInfo : SiSListItemInfoBase
    {
        public List<SiSColorRange> m_colorRanges;
        public double m_dBarHeight;
        public double m_dBarWidth;
        public SiELegendFunction m_eLegendFunction;
        public SiELegendTargetType m_eLegendTargetType;
        public SiELegendType m_eLegendType;
        public SiELegendValueColor m_eValueColor;
        public bool? m_isVertical;
        public string m_sDescription;
        public string m_sItemID;
        public string m_sValue;
        public List<SiSTickMark> m_tickMarks;
        public bool? m_toggleValue;
    }
}
