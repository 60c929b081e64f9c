/*
 * Copies the ID of a selected TiBase company view model into a top-level field of the
 * selection-list response, and returns false for null arguments or items of another type.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;

    #region SiIItemViewModelResponseBuilder

    internal class SiCTiBaseCompanyInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
                return false;

            var tiBaseCompanyInfo = item as ViewModel.Data.SiCTiBaseCompanyInfoViewModel;
            if (tiBaseCompanyInfo != null)
            {
                // Only this one field changes; the rest of response stays as the caller built it.
                response.m_uiTiBaseCompanyID = tiBaseCompanyInfo.ID;
                return true;
            }
            return false;
        }
    }

    #endregion
}
