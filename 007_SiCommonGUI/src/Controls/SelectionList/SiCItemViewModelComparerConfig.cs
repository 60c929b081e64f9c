/*
 * Matches a config view model to a config list item info by comparing m_eConfig with Config
 * through Equals, after both type casts succeed.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    internal partial class SiCItemViewModelComparerConfig : SiISelectionListItemViewModelComparer
    {
        #region SiISelectionListItemViewModelComparer

        public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
        {
            SiCConfigInfoViewModel viewModel = x as SiCConfigInfoViewModel;
            SiSConfigInfo item = y as SiSConfigInfo;

            // The null checks short-circuit, so Equals is reached only when both casts succeeded.
            return (viewModel != null && item != null && item.m_eConfig.Equals(viewModel.Config));
        }

        #endregion
    }
}
