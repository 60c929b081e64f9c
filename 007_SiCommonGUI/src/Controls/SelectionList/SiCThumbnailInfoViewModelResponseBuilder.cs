/*
 * Maps a selected thumbnail view model to the thumbnail section of a selection-list response by
 * copying its GUID; other item types and null arguments give false.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;

    #region SiIItemViewModelResponseBuilder

    internal class SiCThumbnailInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
                return false;

            var thumbnailInfo = item as ViewModel.Data.SiCThumbnailInfoViewModel;
            if (thumbnailInfo != null)
            {
                // The section is filled completely before it is attached to response, so response
                // never holds a half-built section.
                SiSThumbnailResponseInfo selectedInfo = new SiSThumbnailResponseInfo();
                selectedInfo.m_sGUID = thumbnailInfo.GUID;
                response.m_ThumbnailResponseInfo = selectedInfo;
                return true;
            }
            return false;
        }
    }

    #endregion
}
