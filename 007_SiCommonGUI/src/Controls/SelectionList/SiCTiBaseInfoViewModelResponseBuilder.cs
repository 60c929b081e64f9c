/*
 * Copies the TiBase ID of a selected TiBase view model into the response of a selection-list
 * click; null arguments or other item types give false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;

    #region SiIItemViewModelResponseBuilder

    internal class SiCTiBaseInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
                return false;

            var tiBaseInfo = item as ViewModel.Data.SiCTiBaseInfoViewModel;
            if (tiBaseInfo != null)
            {
                // Only this one field of response is written.
                response.m_uiTiBaseID = tiBaseInfo.TiBaseID;
                return true;
            }
            return false;
        }
    }

    #endregion
}
