/*
 * Treats a config-camera view model and a config-camera record as matching whenever both casts
 * succeed. No field is compared, so any view model of that type matches any record of that type.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    class SiCItemViewModelComparerConfigQCCCam : SiISelectionListItemViewModelComparer
    {
        #region public

        public bool Compare(FenraNo.SelectionList.SiISelectionListItem x, SiSListItemInfoBase y)
        {
            var entityViewModel = x as ViewModel.Data.SiCConfigQCCCamInfoViewModel;
            var entityInfo = y as VelleVan.Consts.SiSConfigQCCCamInfo;
            // Type check only; null arguments fail the casts and yield false.
            if (entityViewModel != null && entityInfo != null)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
