/*
 * List entry for a Ti base company, given by name and numeric ID.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSTiBaseCompanyInfo : SiSListItemInfoBase
    {
        public string m_Name;
        public uint m_uiID;
    }
}
