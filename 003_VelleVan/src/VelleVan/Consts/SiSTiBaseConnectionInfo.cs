/*
 * List entry for a Ti base connection, given by name and numeric ID.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSTiBaseConnectionInfo : SiSListItemInfoBase
    {
        public string m_sTiBaseConnectionName;
        public uint m_uiTiBaseConnectionID;
    }
}
