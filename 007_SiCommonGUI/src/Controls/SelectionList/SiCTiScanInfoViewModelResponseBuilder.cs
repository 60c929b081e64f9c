/*
 * Copies the scan ID of a selected TiScan view model into the response of a selection-list click;
 * null arguments or other item types give false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;

    #region SiIItemViewModelResponseBuilder

    internal class SiCTiScanInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
                return false;

            var tiScanInfo = item as ViewModel.Data.SiCTiScanInfoViewModel;
            if (tiScanInfo != null)
            {
                // Only this top-level field of response changes.
                response.m_uiTiScanID = tiScanInfo.TiScanID;
                return true;
            }
            return false;
        }
    }

    #endregion
}
