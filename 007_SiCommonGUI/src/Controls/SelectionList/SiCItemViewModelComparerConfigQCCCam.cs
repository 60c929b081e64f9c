/*
 * Decides by type alone whether a selection-list item matches a list entry: the item must be a QCC
 * camera config view model and the entry QCC camera config info.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerConfigQCCCam : SiISelectionListItemViewModelComparer
    {
        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, VelleVan.Consts.SiSListItemInfoBase y)
        {
            ViewModel.Data.SiCConfigQCCCamInfoViewModel item = x as ViewModel.Data.SiCConfigQCCCamInfoViewModel;
            VelleVan.Consts.SiSConfigQCCCamInfo info = y as VelleVan.Consts.SiSConfigQCCCamInfo;
            // No field values are compared, so every such pair matches; a null on either side
            // fails the casts and gives false.
            if (item != null && info != null)
            {
                return true;
            }

            return false;
        }
    }
}
