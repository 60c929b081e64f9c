/*
 * One side panel entry on the shared list item base: its kind and group, icon and tooltips, and
 * the controls it may carry, namely a slider whose range comes from the nested SiSRangeInfo, a
 * toggle with its value, a checkbox or a radio button.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSSidePanelItemInfo : SiSListItemInfoBase
    {
        public SiEAddonIconType m_eAddonIcon;
        public SiEDisabledToolTip m_eDisabledToolTip;
        public SiESidePanelItemGroup m_eSidePanelItemGroup;
        public SiESidePanelItemType m_eSidePanelItemType;
        public SiESidePanelItemToolTip m_eToolTip;
        public bool? m_hasSlider;
        public bool? m_hasToggle;
        public int m_iID;
        public bool? m_isCheckbox;
        public bool? m_isCompactViewItem;
        public bool? m_isRadioButton;
        /// <summary>
        /// Null until set; SiSRangeInfo.IsValid tells whether value and limits were sent.
        /// </summary>
        public SiSRangeInfo m_rangeInfo;
        public bool? m_toggleValue;
        public bool? m_tsForceIconDisplay;
        public bool? m_tsIsSeparatorHidden;
        public bool? m_tsShowDisabledToolTip;
    }
}
