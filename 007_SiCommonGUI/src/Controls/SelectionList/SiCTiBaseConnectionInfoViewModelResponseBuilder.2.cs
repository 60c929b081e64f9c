/*
 * Copies the connection ID of a clicked SiCTiBaseConnectionInfoViewModel onto the response and
 * returns true. Null arguments or any other item type give false, and the caller then skips
 * sending.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 基台与种植体的连接信息 Builder
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCTiBaseConnectionInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // If either the item or the response is null, false is returned and nothing is
            // written.
            if (item == null || response == null)
            {
                return false;
            }

            if (item is SiCTiBaseConnectionInfoViewModel tiBaseConnectionInfo)
            {
                // The connection ID overwrites the response field directly; no info object is
                // created.
                response.m_uiTiBaseConnectionID = tiBaseConnectionInfo.TiBaseConnectionID;
                return true;
            }

            return false;
        }
    }
}
