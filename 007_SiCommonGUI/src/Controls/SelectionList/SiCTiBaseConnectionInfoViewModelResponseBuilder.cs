/*
 * Writes the connection ID of a selected TiBase connection view model into the selection-list
 * response, and reports through its return value whether the item had that type.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;

    #region SiIItemViewModelResponseBuilder

    internal class SiCTiBaseConnectionInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
                return false;

            var tiBaseConnectionInfo = item as ViewModel.Data.SiCTiBaseConnectionInfoViewModel;
            if (tiBaseConnectionInfo != null)
            {
                // The ID is stored in a top-level field of the response; no nested section is
                // created.
                response.m_uiTiBaseConnectionID = tiBaseConnectionInfo.TiBaseConnectionID;
                return true;
            }
            return false;
        }
    }

    #endregion
}
