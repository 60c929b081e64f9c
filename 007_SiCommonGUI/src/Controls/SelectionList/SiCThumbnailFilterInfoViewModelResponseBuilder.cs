/*
 * Writes the thumbnail filter of a selected thumbnail-filter view model into a new section of a
 * selection-list response, and returns whether the item was of that type.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;

    #region SiIItemViewModelResponseBuilder

    internal class SiCThumbnailFilterInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // Null arguments end the build with false before any field of response is changed.
            if (item == null || response == null)
                return false;

            var thumbnailFilterInfo = item as ViewModel.Data.SiCThumbnailFilterInfoViewModel;
            if (thumbnailFilterInfo != null)
            {
                response.m_ThumbnailFilterInfo = new SiSThumbnailFilterInfo();
                response.m_ThumbnailFilterInfo.m_eThumbnailFilter = thumbnailFilterInfo.ThumbnailFilter;
                return true;
            }
            return false;
        }
    }

    #endregion
}
