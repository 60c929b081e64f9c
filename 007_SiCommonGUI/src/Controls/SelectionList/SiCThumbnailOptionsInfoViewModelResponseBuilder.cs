/*
 * Copies the thumbnail option chosen on a selected thumbnail-options view model into a new section
 * of a selection-list response, and returns false for null arguments or items of another type.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;

    #region SiIItemViewModelResponseBuilder

    internal class SiCThumbnailOptionsInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
                return false;

            var thumbnailOptionsInfo = item as ViewModel.Data.SiCThumbnailOptionsInfoViewModel;
            if (thumbnailOptionsInfo != null)
            {
                // A new section replaces any earlier one, so only the options value is carried
                // over.
                response.m_ThumbnailOptionsInfo = new SiSThumbnailOptionsInfo();
                response.m_ThumbnailOptionsInfo.m_eThumbnailOptions = thumbnailOptionsInfo.ThumbnailOptions;
                return true;
            }
            return false;
        }
    }

    #endregion
}
