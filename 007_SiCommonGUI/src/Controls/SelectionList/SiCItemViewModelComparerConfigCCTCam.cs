/*
 * Treats any SiCConfigCCTCamInfoViewModel as matching any SiSConfigCCTCamInfo, because the result
 * depends only on the types of the two arguments and not on their contents.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    internal partial class SiCItemViewModelComparerConfigCCTCam : SiISelectionListItemViewModelComparer
    {
        #region SiISelectionListItemViewModelComparer

        public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
        {
            SiCConfigCCTCamInfoViewModel viewModel = x as SiCConfigCCTCamInfoViewModel;
            SiSConfigCCTCamInfo item = y as SiSConfigCCTCamInfo;

            // No field is compared, so two instances of these types always match, and null or
            // other types give false.
            return (viewModel != null && item != null) ? true : false;
        }

        #endregion
    }
}
