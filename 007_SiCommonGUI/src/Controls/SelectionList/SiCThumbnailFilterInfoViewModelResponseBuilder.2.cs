/*
 * Copies the thumbnail filter of a clicked SiCThumbnailFilterInfoViewModel into new filter info on
 * the response. It returns true on a match and false otherwise, and callers such as
 * SiCOrthoExportItem send the message only on true.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 界面快照过滤类型 Builder
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCThumbnailFilterInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // A null item or response returns false and leaves the response as it was.
            if (item == null || response == null)
            {
                return false;
            }

            if (item is SiCThumbnailFilterInfoViewModel thumbnailFilterInfo)
            {
                // New filter info replaces any earlier filter info before the filter value is
                // copied in.
                response.m_ThumbnailFilterInfo = new SiSThumbnailFilterInfo();
                response.m_ThumbnailFilterInfo.m_eThumbnailFilter = thumbnailFilterInfo.ThumbnailFilter;
                return true;
            }

            return false;
        }
    }
}
