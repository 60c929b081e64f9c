using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSToolAidItemInfo : SiSListItemInfoBase
    {
        public bool m_canCollapse;
        public SiEToolAidTextAlignment m_eTextAlignment;
        public SiEToolAidAlignment m_eToolAidAlignment;
        public SiEToolAidFunction m_eToolAidFunction;
        public SiEToolAidItemType m_eToolAidItemType;
        public SiSRangeInfo m_rangeInfo;
        public string m_sText;
        public string m_sEntryID;
        public SiEThreeStateCheckState m_eCheckState;
    }
}
