/*
 * List entry for a Ti scan, given by name and numeric ID.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSTiScanInfo : SiSListItemInfoBase
    {
        public string m_sTiScanName;
        public uint m_uiTiScanID;
    }
}
