/*
 * Lets SiSStorageServerItemInfo entries be compared by content, treating two entries as equal when
 * their item kind, item action and GUID all match.
 */
using VelleVan.Consts;
using System.Collections.Generic;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    public class SiCStorageServerItemInfoComparer : IEqualityComparer<SiSStorageServerItemInfo>
    {
        /// <summary>
        /// Explicit interface implementation, so it is reached only through IEqualityComparer. Both
        /// arguments are dereferenced, so neither may be null.
        /// </summary>
        bool IEqualityComparer<SiSStorageServerItemInfo>.Equals(SiSStorageServerItemInfo x, SiSStorageServerItemInfo y)
        {
            return x.m_eItemKind == y.m_eItemKind &&
               x.m_eItemAction == y.m_eItemAction &&
               x.m_sGUID == y.m_sGUID;
        }

        int IEqualityComparer<SiSStorageServerItemInfo>.GetHashCode(SiSStorageServerItemInfo obj)
        {
            if (obj == null)
            {
                return 0;
            }

            // The hash adds up the hashes of the same three fields that Equals compares, so equal
            // items always get equal hashes.
            return obj.m_eItemKind.GetHashCode() + obj.m_eItemAction.GetHashCode() + obj.m_sGUID.GetHashCode();
        }
    }
}
