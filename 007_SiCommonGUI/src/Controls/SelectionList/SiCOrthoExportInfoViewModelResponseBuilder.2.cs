/*
 * Copies the item function of a clicked SiCOrthoExportInfoViewModel into new ortho-export info on
 * the response. This is the builder path that SiCOrthoExportItem's clicks feed into. It returns
 * true only when the item has that type and both arguments are present.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 正畸结构 Builder
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCOrthoExportInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // A null item or response returns false and adds nothing.
            if (item == null || response == null)
            {
                return false;
            }

            if (item is SiCOrthoExportInfoViewModel orthoExportInfo)
            {
                // SiCOrthoExportItem has already set the target and click type on the response.
                // This step adds only the item's function and replaces any earlier ortho-export
                // info.
                response.m_OrthoExportInfo = new SiSOrthoExportInfo();
                response.m_OrthoExportInfo.m_eItemFunction = orthoExportInfo.ItemFunction;
                return true;
            }

            return false;
        }
    }
}
