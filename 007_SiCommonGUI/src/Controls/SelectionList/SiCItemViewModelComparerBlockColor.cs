/*
 * Matches a block-color view model to a list item info by block color ID, but only when both
 * arguments have the expected types.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    internal partial class SiCItemViewModelComparerBlockColor : SiISelectionListItemViewModelComparer
    {
        #region SiISelectionListItemViewModelComparer

        public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
        {
            // A null or wrong-typed argument makes the cast yield null, so Compare returns false
            // instead of throwing.
            SiCBlockColorInfoViewModel viewModelBlock = x as SiCBlockColorInfoViewModel;
            SiSBlockColorInfo itemBlock = y as SiSBlockColorInfo;

            return (viewModelBlock != null && itemBlock != null && itemBlock.m_uiBlockColorID.Equals(viewModelBlock.BlockColorID));
        }

        #endregion
    }
}
