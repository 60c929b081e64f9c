/*
 * Matches a block-company view model to a list item info when both have the expected types and the
 * item's m_uiID equals the view model's ID.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    internal partial class SiCItemViewModelComparerBlockCompany : SiISelectionListItemViewModelComparer
    {
        #region SiISelectionListItemViewModelComparer

        public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
        {
            SiCBlockCompanyInfoViewModel viewModelBlock = x as SiCBlockCompanyInfoViewModel;
            SiSBlockCompanyInfo itemBlock = y as SiSBlockCompanyInfo;

            // A null or wrong-typed argument gives false through the null checks, never an
            // exception.
            return (viewModelBlock != null && itemBlock != null && itemBlock.m_uiID == viewModelBlock.ID);
        }

        #endregion
    }
}
