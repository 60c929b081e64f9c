/*
 * List entry for one shade group: its enum value, a numeric ID and the name.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSShadeGroupInfo : SiSListItemInfoBase
    {
        public SiEShadeGroup m_eShadeGroup;
        public int m_nID;
        public string m_sShadeGroupName;
    }
}
