using FenraNo.SelectionList;
using SiCommonGUI.ViewModel.Data;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Comparer between the <see cref="SiCConfigELCCamInfoViewModel"/> and <see cref="SiSConfigELCCamInfo"/>.
    /// </summary>
    internal class SiCItemViewModelComparerConfigELCCam : SiISelectionListItemViewModelComparer
    {
        /// <summary>
        /// Matches by type only: any ELCCam view model matches any ELCCam info, so no field values
        /// are compared.
        /// </summary>
        public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
        {
            //check types
            var vmInfo = x as SiCConfigELCCamInfoViewModel;
            var info = y as SiSConfigELCCamInfo;

            // A null on either side fails the cast and yields false.
            if (vmInfo != null && info != null)
            {
                //return comparison result
                return true;
            }
            return false;
        }
    }
}
