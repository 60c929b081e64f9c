using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// Moving legend of a target.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIMovingLegendData : SiSItemInfoBase
    {
        public SiEMovingLegendTargetType m_eLegendTargetType;
        public List<SiSMovingLegendItemInfo> aLegendItemList;
    }
}
