/*
 * Puts the scan-body ID of a clicked SiCScanBodyOnePieceInfoViewModel directly on the response. It
 * returns true then, and false for null arguments or any other item type.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 扫描体 Builder
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCScanBodyOnePieceInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // With a null item or response, false is returned and nothing changes.
            if (item == null || response == null)
            {
                return false;
            }

            if (item is SiCScanBodyOnePieceInfoViewModel info)
            {
                // The ID goes onto a field of the response itself, with no sub-object, and
                // overwrites any earlier value.
                response.m_uiScanBodyID = info.ScanBodyID;
                return true;
            }

            return false;
        }
    }
}
