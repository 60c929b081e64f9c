/*
 * Matches a device config view model to a list item info by device serial number, compared through
 * Equals once both arguments cast to the expected types.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    internal partial class SiCItemViewModelComparerConfigDevice : SiISelectionListItemViewModelComparer
    {
        #region SiISelectionListItemViewModelComparer

        public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
        {
            SiCConfigDeviceInfoViewModel viewModel = x as SiCConfigDeviceInfoViewModel;
            SiSConfigDeviceInfo item = y as SiSConfigDeviceInfo;

            // If either cast fails, && stops early and false is returned, so the serial numbers
            // are read only from objects that passed both casts.
            return (viewModel != null && item != null && item.m_uiDeviceSerialNo.Equals(viewModel.DeviceSerialNo));
        }

        #endregion
    }
}
