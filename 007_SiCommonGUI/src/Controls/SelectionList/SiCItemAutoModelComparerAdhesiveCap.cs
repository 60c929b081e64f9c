/*
 * Decides whether a selection list item matches an adhesive-cap info. The result is true only when
 * y is a SiSAdhesiveCapInfo and the item's AdhesiveCapID, read as text and parsed as uint, equals
 * its m_uiAdhesiveCapID.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCItemAutoModelComparerAdhesiveCap : SiISelectionListItemAutoModelComparer
    {
        #region ISelectionListItemAutoModelComparer implementation

        public bool Compare(SiCSelectionListItemAutoModel x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            if (x == null || y == null)
            {
                return false;
            }
            SiSAdhesiveCapInfo adhesiveCapInfo = y as SiSAdhesiveCapInfo;

            object itemId;
            uint id;
            // Going through text lets a uint 12 and the string "12" both match ID 12. Negative or
            // non-numeric text fails the parse and yields false.
            if (adhesiveCapInfo != null && ( (itemId = x.GetProperty("AdhesiveCapID")) != null && uint.TryParse(itemId.ToString(), out id)))
            {
                return adhesiveCapInfo.m_uiAdhesiveCapID == id;
            }
            return false;
        }
        #endregion ISelectionListItemAutoModelComparer implementation
    }
}
