/*
 * Decides whether a selection list item matches a multiblock adapter item info. It parses the
 * item's ItemPos property into a SiEMultiBlockAdapterPosition and compares it with the info's
 * m_eItemPos. Null arguments or another info type give false.
 */
using System;
using VelleVan.Consts;
using SiCommonGUI.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCItemAutoModelComparerMultiblockAdapterItemInfo : SiISelectionListItemAutoModelComparer
    {
        #region ISelectionListItemAutoModelComparer implementation

        public bool Compare(SiCSelectionListItemAutoModel x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            if (x == null || y == null)
            {
                return false;
            }
            SiSMultiblockAdapterItemInfo multiblockAdapterItemInfo = y as SiSMultiblockAdapterItemInfo;

            if (multiblockAdapterItemInfo != null)
            {
                // ItemPos is read without a null check, so the item must carry it. Its text must
                // also name a member or be a number, or Enum.Parse throws ArgumentException.
                SiEMultiBlockAdapterPosition multiblockAdapterPosition = (SiEMultiBlockAdapterPosition)Enum.Parse(typeof(SiEMultiBlockAdapterPosition), x.GetProperty("ItemPos").ToString());
                return multiblockAdapterItemInfo.m_eItemPos == multiblockAdapterPosition;
            }
            return false;
        }
        #endregion ISelectionListItemAutoModelComparer implementation
    }
}
