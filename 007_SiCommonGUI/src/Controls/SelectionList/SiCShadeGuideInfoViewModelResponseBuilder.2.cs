/*
 * Attaches new shade-guide info to the response for a clicked SiCShadeGuideInfoViewModel, copying
 * the ID and, when present, the guide name. It returns true only after that match. Null arguments
 * and any other item type return false, and then the caller sends nothing.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 比色板 Builder
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCShadeGuideInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // A null argument returns false before the response is touched.
            if (item == null || response == null)
            {
                return false;
            }

            if (item is SiCShadeGuideInfoViewModel shadeGuideInfo)
            {
                // A fresh guide object replaces any earlier one, and the ID is copied without a
                // check.
                response.m_ShadeGuide = new SiSShadeGuideInfo();
                response.m_ShadeGuide.m_nID = shadeGuideInfo.ID;
                // The guide name is copied only when it is not null; otherwise the field is left
                // as created.
                if (shadeGuideInfo.ShadeGuideName != null)
                {
                    response.m_ShadeGuide.m_sShadeGuideName = shadeGuideInfo.ShadeGuideName;
                }
                return true;
            }

            return false;
        }
    }
}
