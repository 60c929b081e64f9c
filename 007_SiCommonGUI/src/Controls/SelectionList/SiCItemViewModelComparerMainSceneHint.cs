/*
 * Treats any non-null item as matching any entry that is main scene hint info, judging only the
 * entry's type.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerMainSceneHint : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            if (x == null || y == null)
                return false;

            VelleVan.Consts.SiSMainSceneHintInfo info = y as VelleVan.Consts.SiSMainSceneHintInfo;
            // No fields of either side are compared, so every such pair counts as a match.
            if (info != null)
            {
                return true;
            }
            return false;
        }
    }
}
