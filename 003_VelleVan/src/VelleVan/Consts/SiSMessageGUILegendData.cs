/*
 * Plain legend data on the shared message fields; a null show flag leaves that part of the legend
 * as it is.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// Legend of a target: its items, appearance, image, header and percentile selection.
    /// </summary>
    [Serializable]
    public class SiSMessageGUILegendData : SiSItemInfoBase
    {
        public SiELegendTargetType m_eLegendTargetType;
        public List<SiSLegendItemInfo> aLegendItemList;
        public SiELegendAppearance m_eLegendAppearance;
        public SiELegendImage m_eLegendImage;
        public string m_sLegendHeader;
        public bool? m_tsShowLegendHeader;
        public bool? m_tsShowRefreshButton;
        public bool? m_tsShowPercentileSelection;
        /// <summary>
        /// The selected percentile is held as its text, not as an index into this list.
        /// </summary>
        public List<string> m_aPercentileSelectionItems;
        public string m_sPercentileSelectedItem;
    }
}
