/*
 * Treats any SiCConfigBlueCamInfoViewModel as matching any SiSConfigBlueCamInfo, because the
 * result depends only on the types of the two arguments and not on their contents.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    internal partial class SiCItemViewModelComparerConfigBlueCam : SiISelectionListItemViewModelComparer
    {
        #region SiISelectionListItemViewModelComparer

        public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
        {
            SiCConfigBlueCamInfoViewModel viewModel = x as SiCConfigBlueCamInfoViewModel;
            SiSConfigBlueCamInfo item = y as SiSConfigBlueCamInfo;

            // No field is compared, so two instances of these types always match, and null or
            // other types give false.
            return (viewModel != null && item != null) ? true : false;
        }

        #endregion
    }
}
