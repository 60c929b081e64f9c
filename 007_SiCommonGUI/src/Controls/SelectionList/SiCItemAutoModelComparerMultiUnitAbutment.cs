/*
 * Decides whether a selection list item matches a multi-unit abutment info. The result is true
 * only when y is a SiSMultiUnitAbutmentInfo and the item's MultiUnitAbutmentID, parsed from its
 * text as uint, equals m_uiMultiUnitAbutmentID.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCItemAutoModelComparerMultiUnitAbutment : SiISelectionListItemAutoModelComparer
    {
        #region ISelectionListItemAutoModelComparer implementation

        public bool Compare(SiCSelectionListItemAutoModel x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            if (x == null || y == null)
            {
                return false;
            }
            SiSMultiUnitAbutmentInfo multiUnitAbutmentInfo = y as SiSMultiUnitAbutmentInfo;

            object itemId;
            uint id;
            // Comparing through text lets a uint 3 and the string "3" both match ID 3. Text that
            // is not an unsigned integer fails the parse and gives false.
            if (multiUnitAbutmentInfo != null && ((itemId = x.GetProperty("MultiUnitAbutmentID")) != null && uint.TryParse(itemId.ToString(), out id)))
            {
                return multiUnitAbutmentInfo.m_uiMultiUnitAbutmentID == id;
            }
            return false;
        }
        #endregion ISelectionListItemAutoModelComparer implementation
    }
}
