/*
 * Copies the TiBaseID of a clicked SiCTiBaseInfoViewModel onto the response. It returns true for
 * that type and false for nulls or any other item type, and callers send only on true.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 基台方案信息 Builder
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCTiBaseInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // A null item or response gives false before the response is touched.
            if (item == null || response == null)
            {
                return false;
            }
            if (item is SiCTiBaseInfoViewModel tiBaseInfo)
            {
                // The ID is written to the response's own field and overwrites any earlier value.
                response.m_uiTiBaseID = tiBaseInfo.TiBaseID;
                return true;
            }
            return false;
        }
    }
}
