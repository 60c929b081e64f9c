/*
 * Turns a clicked SiCParameterGroupItemInfoViewModel into a parameter-group info object on the
 * response that carries its group type. The method returns true on success and false otherwise,
 * and a false result keeps callers such as SiCOrthoExportItem from sending.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 参数组类型 Builder
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCParameterGroupItemInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // A null item or response is turned away with false.
            if (item == null || response == null)
            {
                return false;
            }

            // A mismatched item type returns false, leaving any earlier parameter-group info in
            // place.
            if (item is SiCParameterGroupItemInfoViewModel parameterGroupItem)
            {
                // A fresh info object replaces the old one before the group type is copied in.
                response.m_ParameterGroupItemInfo = new SiSParameterGroupItemInfo();
                response.m_ParameterGroupItemInfo.m_eParameterGroupType = parameterGroupItem.ParameterGroupType;
                return true;
            }

            return false;
        }
    }
}
