/*
 * Label and value pair of a side panel, each given twice: as plain text with a color string and as
 * a nested SiSSidePanelItemInfo.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSSidePanelLabelValueInfo : SiSListItemInfoBase
    {
        public int m_iID;
        public string m_label;
        public string m_labelColor;
        public SiSSidePanelItemInfo m_labelItem;
        public string m_value;
        public string m_valueColor;
        public SiSSidePanelItemInfo m_valueItem;
    }
}
