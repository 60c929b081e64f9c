/*
 * Matches a selection list auto model to a list item info by comparing the model's AreaType
 * property with the info's area type; null inputs or infos of any other type never match.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCItemAutoModelComparerAcqAreaCalculation : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            if(x == null || y == null)
                return false;

            var listItemInfo = y as SiSAcqAreaCalculationInfo;
            if(listItemInfo != null)
            {
                var xProperty = x.GetProperty("AreaType");
                if(xProperty != null)
                    return listItemInfo.m_eAreaType.Equals(xProperty);
            }
            return false;
        }
    }
}
