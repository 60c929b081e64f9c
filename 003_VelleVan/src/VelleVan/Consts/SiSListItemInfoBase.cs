using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Base of the items of a list, grouped by m_sGroupID and ordered by m_uiSortIndex.
    /// </summary>
    [Serializable]
    public class SiSListItemInfoBase : SiSItemInfoBase
    {
        public string m_sGroupID;
        public uint m_uiSortIndex;
    }
}
