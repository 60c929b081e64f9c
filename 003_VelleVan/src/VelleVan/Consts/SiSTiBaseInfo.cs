/*
 * List entry for a Ti base, given by name and numeric ID.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSTiBaseInfo : SiSListItemInfoBase
    {
        public string m_sTiBaseName;
        public uint m_uiTiBaseID;
    }
}
