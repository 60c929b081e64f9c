/*
 * Returns true whenever both arguments are non-null and the entry is generic machine info.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerGenericMachine : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            if (x == null || y == null)
                return false;

            VelleVan.Consts.SiSGenericMachineInfo info = y as VelleVan.Consts.SiSGenericMachineInfo;

            // Only the entry's type is checked; the item's type and all field values play no part.
            if (info != null)
            {
                return true;
            }

            return false;
        }
    }
}
