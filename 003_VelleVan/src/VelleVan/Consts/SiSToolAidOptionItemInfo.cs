/*
 * One option of a tool aid: numeric ID, description, and a tooltip path with a flag enabling the
 * tooltip.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSToolAidOptionItemInfo : SiSListItemInfoBase
    {
        public bool m_bIsToolTipEnabled;
        public int m_iOptionID;
        public string m_sDescription;
        public string m_sToolTipPath;
    }
}
