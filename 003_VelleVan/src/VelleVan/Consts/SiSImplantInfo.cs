/*
 * A list item holding one implant's name and its unsigned numeric id.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSImplantInfo : SiSListItemInfoBase
    {
        public string m_sImplantName;
        public uint m_uiImplantID;
    }
}
