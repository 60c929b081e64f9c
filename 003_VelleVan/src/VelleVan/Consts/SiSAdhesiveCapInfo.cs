/*
 * A serializable list item holds an adhesive cap's numeric ID and its name.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSAdhesiveCapInfo : SiSListItemInfoBase
    {
        public uint m_uiAdhesiveCapID;
        public string m_sAdhesiveCapName;
    }
}
