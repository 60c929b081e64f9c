/*
 * Builds shade-group info on the response from a clicked SiCShadeGroupInfoViewModel, copying its
 * ID and, when present, its group name. It returns true only for that item type with both
 * arguments present. A false return means the caller does not send the response.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 色度分组 Builder
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCShadeGroupInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // Null item or null response: the method returns false and writes nothing.
            if (item == null || response == null)
            {
                return false;
            }

            if (item is SiCShadeGroupInfoViewModel shadeGroupInfo)
            {
                // The new group object replaces whatever group info the response held, and its ID
                // is always set.
                response.m_ShadeGroup = new SiSShadeGroupInfo();
                response.m_ShadeGroup.m_nID = shadeGroupInfo.ID;
                // A null group name is skipped, so the field keeps the value the new object was
                // created with.
                if (shadeGroupInfo.ShadeGroupName != null)
                {
                    response.m_ShadeGroup.m_sShadeGroupName = shadeGroupInfo.ShadeGroupName;
                }
                return true;
            }

            return false;
        }
    }
}
