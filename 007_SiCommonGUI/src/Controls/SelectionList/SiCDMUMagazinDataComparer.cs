/*
 * Matches a magazine-type view model to a magazine-type record by ordinal equality of their
 * magazine IDs. It returns false for null arguments or mismatched types.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCDMUMagazinDataComparer : SiISelectionListItemViewModelComparer
    {
        #region public

        public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
        {
            if (x == null || y == null)
            {
                return false;
            }

            var entityViewModel = x as SiCDMUMagazineTypeViewModel;
            var entityInfo = y as VelleVan.Consts.SiSDMUMagazineType;
            // Exact, case-sensitive match; both casts must succeed before the IDs are compared.
            return entityViewModel != null && entityInfo != null && entityInfo.m_sMagazineID.Equals(entityViewModel.MagazineID, System.StringComparison.Ordinal);
        }

        #endregion
    }
}
