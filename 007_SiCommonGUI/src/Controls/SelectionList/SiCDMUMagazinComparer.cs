/*
 * Matches an existing magazine list item to incoming magazine info by MagazineID, and returns
 * false for null or mismatched types.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;
using System;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCDMUMagazinComparer : SiISelectionListItemViewModelComparer
    {
        public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
        {
            if (x == null || y == null)
                return false;

            SiCDMUMagazineViewModel model = x as SiCDMUMagazineViewModel;
            SiSDMUMagazine newInfo = y as SiSDMUMagazine;

            return (model != null && newInfo != null && newInfo.m_sMagazineID.Equals(model.MagazineID));
        }
    }
}
