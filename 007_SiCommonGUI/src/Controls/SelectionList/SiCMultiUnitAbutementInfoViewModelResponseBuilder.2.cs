/*
 * Adds the multi-unit abutment ID of a clicked SiCMultiUnitAbutmentInfoViewModel to the shared
 * response, and returns true only when it does. A false result, from a null argument or a wrong
 * item type, means the caller sends nothing.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 多部件基台信息 Builder
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCMultiUnitAbutementInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // A null item or response gives false before any field is written.
            if (item == null || response == null)
            {
                return false;
            }

            if (item is SiCMultiUnitAbutmentInfoViewModel multiUnitAbutmentInfo)
            {
                // The info object is filled before it is attached, so the response never holds a
                // half-set abutment entry. Any earlier abutment info on the response is replaced.
                SiSMultiUnitAbutmentInfo info = new SiSMultiUnitAbutmentInfo();
                info.m_uiMultiUnitAbutmentID = multiUnitAbutmentInfo.MultiUnitAbutmentID;
                response.m_MultiUnitAbutmentInfo = info;
                return true;
            }

            return false;
        }
    }
}
