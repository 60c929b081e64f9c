/*
 * Sets the scan-body ID of a selection-list click's response from a selected one-piece scan-body
 * view model; other item types and null arguments give false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;

    #region SiIItemViewModelResponseBuilder

    internal class SiCScanBodyOnePieceInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
                return false;

            var multiUnitAbutementInfo = item as ViewModel.Data.SiCScanBodyOnePieceInfoViewModel;
            if (multiUnitAbutementInfo != null)
            {
                // The ID goes into a top-level field of the response; no nested info object is
                // created.
                response.m_uiScanBodyID = multiUnitAbutementInfo.ScanBodyID;
                return true;
            }
            return false;
        }
    }

    #endregion
}
