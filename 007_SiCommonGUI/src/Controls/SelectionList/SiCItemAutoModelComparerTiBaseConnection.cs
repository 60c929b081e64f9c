/*
 * Decides whether a selection list item matches a Ti base connection info. The result is true only
 * when y is a SiSTiBaseConnectionInfo and the item's TiBaseConnectionID, parsed from text as uint,
 * equals m_uiTiBaseConnectionID.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCItemAutoModelComparerTiBaseConnection : SiISelectionListItemAutoModelComparer
    {
        #region ISelectionListItemAutoModelComparer implementation

        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            if (x == null || y == null)
            {
                return false;
            }
            SiSTiBaseConnectionInfo tiBaseConnectionInfo = y as SiSTiBaseConnectionInfo;

            object itemId;
            uint id;
            // Both a uint 9 and the string "9" match ID 9. A missing property or text that does
            // not parse as uint yields false.
            if (tiBaseConnectionInfo != null && ((itemId = x.GetProperty("TiBaseConnectionID")) != null && uint.TryParse(itemId.ToString(), out id)))
            {
                return tiBaseConnectionInfo.m_uiTiBaseConnectionID == id;
            }
            return false;
        }
        #endregion ISelectionListItemAutoModelComparer implementation
    }
}
