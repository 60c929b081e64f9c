/*
 * Turns a clicked SiCShadeColorInfoViewModel into new shade-colour info on the response, holding
 * its ID and, when present, its name. The method returns true for that item type and false for
 * null arguments or any other type, so the caller sends only after a match.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 色度信息 Builder类
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCShadeColorInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // If the item or the response is null, false is returned before any info is made.
            if (item == null || response == null)
            {
                return false;
            }

            if (item is SiCShadeColorInfoViewModel shadeColorInfo)
            {
                // Any earlier shade-colour info is replaced by a new object, and the ID is copied
                // unconditionally.
                response.m_ShadeColor = new SiSShadeColorInfo();
                response.m_ShadeColor.m_nID = shadeColorInfo.ID;
                // The name is copied only when non-null; otherwise the field stays as the new
                // object holds it.
                if (shadeColorInfo.ShadeColorName != null)
                {
                    response.m_ShadeColor.m_sShadeColorName = shadeColorInfo.ShadeColorName;
                }
                return true;
            }

            return false;
        }
    }
}
