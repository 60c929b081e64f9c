/*
 * Decides whether a selection list item matches an ortho export info by comparing the item's
 * ItemFunction property with the info's m_eItemFunction. Null arguments, another info type, or a
 * missing property give false.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCItemAutoModelComparerOrthoExport : SiISelectionListItemAutoModelComparer
    {
        #region ISelectionListItemAutoModelComparer implementation

        public bool Compare(SiCSelectionListItemAutoModel x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            if (x == null || y == null)
            {
                return false;
            }
            SiSOrthoExportInfo itemExport = y as SiSOrthoExportInfo;
            
            if (itemExport != null)
            {
                object itemFunc = x.GetProperty("ItemFunction");
                if (itemFunc != null)
                {
                    // Equals receives the boxed property value. A match therefore needs the
                    // property to hold a value of the same type and value as m_eItemFunction, not
                    // merely its text.
                    return itemExport.m_eItemFunction.Equals(itemFunc);
                }
            }
                return false;
        }
        #endregion ISelectionListItemAutoModelComparer implementation
    }
}
