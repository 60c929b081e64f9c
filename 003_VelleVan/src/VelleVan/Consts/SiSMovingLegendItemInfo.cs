/*
 * Moving legend item naming its function, target type and legend type plus an item ID;
 * m_toggleValue is nullable, so null means no toggle state was given.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMovingLegendItemInfo : SiSListItemInfoBase
    {
        public SiEMovingLegendFunction m_eLegendFunction;
        public SiEMovingLegendTargetType m_eLegendTargetType;
        public SiEMovingLegendType m_eLegendType;
        public string m_sItemID;
        public bool? m_toggleValue;
    }
}
