/*
 * List entry for one shade color: its enum value, a numeric ID and the name.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSShadeColorInfo : SiSListItemInfoBase
    {
        public SiEShadeColor m_eShadeColor;
        public int m_nID;
        public string m_sShadeColorName;
    }
}
