/*
 * Comparers for the thumbnail filter, modify, options and select lists. Each accepts a pair only
 * when the info has its own thumbnail info type and the item's property of the matching name is
 * non-null and Equals the info's field; any other pair, including null arguments, gives false.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCItemAutoModelComparerThumbnailFilter : SiISelectionListItemAutoModelComparer
    {
        #region SiISelectionListItemAutoModelComparer Members

        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            if (x == null || y == null)
            {
                return false;
            }

            SiSThumbnailFilterInfo lInfo = y as SiSThumbnailFilterInfo;
            if (lInfo != null)
            {
                object lX = x.GetProperty("ThumbnailFilter");
                // The null check turns a missing ThumbnailFilter into a plain mismatch. Equals
                // runs on the info's field with the boxed property, so the property's runtime type
                // must be one that the field's Equals accepts.
                return (lX != null && lInfo.m_eThumbnailFilter.Equals(lX));
            }

            return false;
        }

        #endregion
    }

    internal class SiCItemAutoModelComparerThumbnailModify : SiISelectionListItemAutoModelComparer
    {
        #region SiISelectionListItemAutoModelComparer Members

        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            if (x == null || y == null)
            {
                return false;
            }

            SiSThumbnailModifyInfo lInfo = y as SiSThumbnailModifyInfo;
            if (lInfo != null)
            {
                object lX = x.GetProperty("ThumbnailModify");
                // Same pattern as the filter comparer, keyed on ThumbnailModify.
                return (lX != null && lInfo.m_eThumbnailModify.Equals(lX));
            }

            return false;
        }

        #endregion
    }

    internal class SiCItemAutoModelComparerThumbnailOptions : SiISelectionListItemAutoModelComparer
    {
        #region SiISelectionListItemAutoModelComparer Members

        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            if (x == null || y == null)
            {
                return false;
            }
            SiSThumbnailOptionsInfo lInfo = y as SiSThumbnailOptionsInfo;
            if (lInfo != null)
            {
                object lX = x.GetProperty("ThumbnailOptions");
                // Same pattern, keyed on ThumbnailOptions.
                return (lX != null && lInfo.m_eThumbnailOptions.Equals(lX));
            }

            return false;
        }

        #endregion
    }

    internal class SiCItemAutoModelComparerThumbnailSelect : SiISelectionListItemAutoModelComparer
    {
        #region SiISelectionListItemAutoModelComparer Members

        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            if (x == null || y == null)
            {
                return false;
            }

            SiSThumbnailSelectInfo lInfo = y as SiSThumbnailSelectInfo;
            if (lInfo != null)
            {
                object lX = x.GetProperty("ThumbnailSelect");
                // Same pattern, keyed on ThumbnailSelect.
                return (lX != null && lInfo.m_eThumbnailSelect.Equals(lX));
            }

            return false;
        }

        #endregion
    }
}
