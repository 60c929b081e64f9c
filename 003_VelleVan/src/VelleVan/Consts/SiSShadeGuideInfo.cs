/*
 * List entry for one shade guide: its enum value, a numeric ID and the name.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSShadeGuideInfo : SiSListItemInfoBase
    {
        public SiEShadeGuide m_eShadeGuide;
        public int m_nID;
        public string m_sShadeGuideName;
    }
}
