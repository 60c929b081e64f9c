/*
 * Wraps the GUID of a clicked SiCThumbnailInfoViewModel in new thumbnail response info and
 * attaches it to the response. It returns true on success and false for null arguments or other
 * item types, and a false result keeps the caller from sending.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 界面快照信息 Builder
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCThumbnailInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // When either argument is null, false comes back and no info is attached.
            if (item == null || response == null)
            {
                return false;
            }

            if (item is SiCThumbnailInfoViewModel thumbnailInfo)
            {
                // The GUID is set on the info before it is attached, so the response never carries
                // info without the GUID.
                SiSThumbnailResponseInfo info = new SiSThumbnailResponseInfo();
                info.m_sGUID = thumbnailInfo.GUID;
                response.m_ThumbnailResponseInfo = info;
                return true;
            }

            return false;
        }
    }
}
