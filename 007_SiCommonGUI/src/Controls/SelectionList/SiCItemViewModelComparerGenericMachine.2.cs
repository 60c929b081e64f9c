/*
 * Reports a match for any non-null view model when the record is a generic-machine info. The type
 * of the view model is never checked, so the first item offered to it matches.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerGenericMachine : SiISelectionListItemViewModelComparer
    {
        #region public

        public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
        {
            if (x == null || y == null)
            {
                return false;
            }

            var entityInfo = y as VelleVan.Consts.SiSGenericMachineInfo;
            if (entityInfo != null)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
