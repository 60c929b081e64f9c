/*
 * A serializable list item that can nest, since m_aBagelItemList holds more items of the same
 * class. Each item carries a type, tooltip choices, text, an add-on icon, a range and bool?
 * display flags that may stay null.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSBagelItemInfo : SiSListItemInfoBase
    {
        public SiSBagelItemInfo()
        {
        }

        public SiSBagelItemInfo(SiEBagelItemType eBagelItemType)
        {
            m_eBagelItemType = eBagelItemType;
        }

        public SiEBagelItemType m_eBagelItemType;
        public List<SiSBagelItemInfo> m_aBagelItemList;
        public SiEDisabledToolTip m_eDisabledToolTip;
        /// <summary>
        /// Neither constructor sets this field, so it starts as eToolTip_Ignore, the 0 member of
        /// SiEToolTip.
        /// </summary>
        public SiEToolTip m_eToolTip;
        public bool? m_isCompactViewItem;
        public SiEAddonIconType m_eAddonIcon;
        public bool? m_tsHasSeparatorOnTop;
        public string m_sBagelItemText;
        public bool? m_tsRecreateOnPositionChange;
        public SiSRangeInfo m_rangeInfo;
    }
}
