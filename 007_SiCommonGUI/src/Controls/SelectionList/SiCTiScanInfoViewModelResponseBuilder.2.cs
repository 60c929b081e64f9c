/*
 * Puts the TiScanID of a clicked SiCTiScanInfoViewModel on the response and returns true. Null
 * arguments or a mismatched item type return false, so the caller sends nothing.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 基台扫描体信息 Builder
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCTiScanInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // With a null item or response, the method returns false and writes nothing.
            if (item == null || response == null)
            {
                return false;
            }

            if (item is SiCTiScanInfoViewModel scanInfo)
            {
                // The ID is written directly onto the response and replaces any value set before.
                response.m_uiTiScanID = scanInfo.TiScanID;
                return true;
            }

            return false;
        }
    }
}
