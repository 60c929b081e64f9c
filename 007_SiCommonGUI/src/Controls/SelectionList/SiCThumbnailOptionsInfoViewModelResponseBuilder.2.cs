/*
 * Puts new thumbnail-options info, holding the options value of a clicked
 * SiCThumbnailOptionsInfoViewModel, on the response. It returns true for that type and false for
 * null arguments or any other item type, and the caller sends only on true.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 界面快照选项信息 Builder
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCThumbnailOptionsInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // A null item or response returns false at once.
            if (item == null || response == null)
            {
                return false;
            }

            if (item is SiCThumbnailOptionsInfoViewModel thumbnailOptionsInfo)
            {
                // Any earlier options info is replaced by a new object before the options value is
                // copied in.
                response.m_ThumbnailOptionsInfo = new SiSThumbnailOptionsInfo();
                response.m_ThumbnailOptionsInfo.m_eThumbnailOptions = thumbnailOptionsInfo.ThumbnailOptions;
                return true;
            }
            return false;
        }
    }
}
