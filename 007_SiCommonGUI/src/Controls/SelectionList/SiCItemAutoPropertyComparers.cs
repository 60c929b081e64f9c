/*
 * Comparers that decide whether a selection-list item model stands for a given list info object by
 * matching one identifying property against the info's field. Each Compare returns false for null
 * arguments or when the info is not its own info type, checked with an as-cast. A comparer can
 * therefore run against any info in a mixed list, and only its own type can match. The ID
 * comparers differ in how strictly they read the property.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCItemAutoModelComparerScanBodyOnePiece : SiISelectionListItemAutoModelComparer
    {
        #region SiISelectionListItemAutoModelComparer Members

        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            if (x == null || y == null)
            {
                return false;
            }

            SiSScanBodyOnePieceInfo lInfo = y as SiSScanBodyOnePieceInfo;
            if (lInfo != null)
            {
                object lX = x.GetProperty("ScanBodyID");
                // Direct unboxing requires ScanBodyID to be a boxed uint; an int or a string with
                // the same number throws instead of comparing.
                return (lX != null && (uint)lX == lInfo.m_uiScanBodyID);
            }

            return false;
        }

        #endregion
    }

    internal class SiCItemAutoModelComparerTiBase : SiISelectionListItemAutoModelComparer
    {
        #region SiISelectionListItemAutoModelComparer Members

        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            if (x == null || y == null)
            {
                return false;
            }
            SiSTiBaseInfo lInfo = y as SiSTiBaseInfo;
            if (lInfo != null)
            {
                object lX = x.GetProperty("TiBaseID");
                uint lTTibaseID;
                // Parsing the ToString text accepts any property type whose text is an unsigned
                // number. A boxed int 42 gives "42", parses to 42 and matches an m_uiTiBaseID of
                // 42, while -1 or non-numeric text fails the parse and returns false.
                if (lX != null && uint.TryParse(lX.ToString(), out lTTibaseID))
                {
                    return (lInfo.m_uiTiBaseID == lTTibaseID);
                }
            }

            return false;
        }

        #endregion
    }

    internal class SiCItemAutoModelComparerTiBaseCompany : SiISelectionListItemAutoModelComparer
    {
        #region SiISelectionListItemAutoModelComparer Members

        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            if (x == null || y == null)
            {
                return false;
            }
            SiSTiBaseCompanyInfo lInfo = y as SiSTiBaseCompanyInfo;
            if (lInfo != null)
            {
                object lX = x.GetProperty("UiID");
                uint lTUiID;
                // Same parse-based match as the TiBase comparer, here between UiID and m_uiID.
                if (lX != null && uint.TryParse(lX.ToString(), out lTUiID))
                {
                    return (lInfo.m_uiID == lTUiID);
                }
            }

            return false;
        }

        #endregion
    }

    internal class SiCItemAutoModelComparerTiScan : SiISelectionListItemAutoModelComparer
    {
        #region SiISelectionListItemAutoModelComparer Members

        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            if (x == null || y == null)
            {
                return false;
            }

            SiSTiScanInfo lInfo = y as SiSTiScanInfo;
            if (lInfo != null)
            {
                object lX = x.GetProperty("TiScanID");
                uint lUiTiScanId;
                // Same parse-based match, here between TiScanID and m_uiTiScanID.
                if (lX != null && uint.TryParse(lX.ToString(), out lUiTiScanId))
                {
                    return (lInfo.m_uiTiScanID == lUiTiScanId);
                }
            }

            return false;
        }

        #endregion
    }

    internal class SiCItemAutoModelComparerScanbodyType : SiISelectionListItemAutoModelComparer
    {
        #region SiISelectionListItemAutoModelComparer Members

        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            if (x == null || y == null)
            {
                return false;
            }

            SiSScanbodyTypeInfo lInfo = y as SiSScanbodyTypeInfo;
            if (lInfo != null)
            {
                object lX = x.GetProperty("ScanbodyType");
                if (lX != null)
                {
                    // Equals is called on the info's field with the boxed property, so the match
                    // depends on that field type's Equals. A property of a different type holding
                    // the same number need not match.
                    return (lInfo.m_eScanbodyType.Equals(lX));
                }
            }
            
            return false;
        }

        #endregion
    }
}
