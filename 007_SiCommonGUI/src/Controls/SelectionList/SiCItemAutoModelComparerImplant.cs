/*
 * Decides whether a selection list item matches an implant info. The result is true only when y is
 * a SiSImplantInfo and the item's ImplantID, parsed from its text as uint, equals m_uiImplantID.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCItemAutoModelComparerImplant : SiISelectionListItemAutoModelComparer
    {
        #region ISelectionListItemAutoModelComparer implementation

        public bool Compare(SiCSelectionListItemAutoModel x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            if (x == null || y == null)
            {
                return false;
            }
            SiSImplantInfo implantInfo = y as SiSImplantInfo;

            object itemId;
            uint id;
            // A uint 5 and the string "5" both match ID 5. A missing property, negative text, or
            // non-numeric text gives false.
            if (implantInfo != null && ((itemId = x.GetProperty("ImplantID")) != null && uint.TryParse(itemId.ToString(), out id)))
            {
                return implantInfo.m_uiImplantID == id;
            }
            return false;
        }
        #endregion ISelectionListItemAutoModelComparer implementation
    }
}
