/*
 * A serializable list item holds a block colour's ID, its group's ID and its name.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSBlockColorInfo : SiSListItemInfoBase
    {
        public uint m_uiBlockColorID;
        public uint m_uiBlockColorGroupID;
        public string m_sBlockColorName;
    }
}
