/*
 * Treats any SiCConfigInEos2InfoViewModel as matching any SiSConfigInEos2Info, because the result
 * depends only on the types of the two arguments and not on their contents.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    internal partial class SiCItemViewModelComparerConfigInEos2 : SiISelectionListItemViewModelComparer
    {
        #region SiISelectionListItemViewModelComparer

        public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
        {
            SiCConfigInEos2InfoViewModel viewModel = x as SiCConfigInEos2InfoViewModel;
            SiSConfigInEos2Info item = y as SiSConfigInEos2Info;

            // No field is compared, so two instances of these types always match, and null or
            // other types give false.
            return (viewModel != null && item != null) ? true : false;
        }

        #endregion
    }
}
