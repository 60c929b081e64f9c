/*
 * Writes the ID of a clicked SiCTiBaseCompanyInfoViewModel into the response's company-ID field.
 * It returns true then, and false for null arguments or other item types, in which case callers
 * send nothing.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// TiBase 配合公司信息 Builder 
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCTiBaseCompanyInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // A null argument makes the method return false with nothing written.
            if (item == null || response == null)
            {
                return false;
            }
            if (item is SiCTiBaseCompanyInfoViewModel tiBaseCompanyInfoViewModel)
            {
                // The ID is written straight onto the response, with no sub-object, and overwrites
                // any earlier company ID.
                response.m_uiTiBaseCompanyID = tiBaseCompanyInfoViewModel.ID;
                return true;
            }
            return false;
        }
    }
}
