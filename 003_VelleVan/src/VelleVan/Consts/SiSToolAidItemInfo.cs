/*
 * One tool aid entry on the shared list item base: item type, function and alignment, text,
 * watermark, icon and tooltips, a three-state check state, an optional range for a slider, and a
 * list of options with the index of the selected one, plus nullable flags for separators, indent
 * and compact view.
 */
using System;
using System.Collections.Generic;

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
        public bool? m_tsIsThreeState;
        public SiEToolTip m_eToolTip;
        public SiEDisabledToolTip m_eDisabledToolTip;
        public string m_sWaterMark;
        public bool? m_tsIsIndented;
        public SiEAddonIconType m_eAddonIcon;
        public bool? m_tsIsMandatory;
        public List<string> m_aOptionTextList;
        public bool? m_isCompactViewItem;
        public bool? m_tsIsSeparatorHidden;
        public bool? m_tsIsSeparatedFromTopGroup;
        public bool? m_tsIsSeparatedFromBottomGroup;
        /// <summary>
        /// Reads 0 until set, which is also the index of the first option.
        /// </summary>
        public int m_iSelectedToolAidOptionIndex;
        public List<SiSToolAidOptionItemInfo> m_aToolAidOptionItemsList;
    }
}
