using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Base of the items of a list, grouped by m_sGroupID and ordered by m_uiSortIndex.
    /// </summary>
    [Serializable]
    public class SiSListItemInfoBase : SiSItemInfoBase
    {
        /// <summary>
        /// The sort index that is "not sent": the receiver keeps the current position.
        /// </summary>
        private const ulong SortindexIgnore = ulong.MaxValue;

        public string m_sGroupID;
        public string m_sHorizontalGroupID;
        public string m_sGroupDescription;
        public SiEGroupMode m_eGroupMode;
        public ulong m_uiSortIndex;

        public static bool IsSortindexIgnore(ulong sortIndex)
        {
            return sortIndex == SortindexIgnore;
        }
    }
}
