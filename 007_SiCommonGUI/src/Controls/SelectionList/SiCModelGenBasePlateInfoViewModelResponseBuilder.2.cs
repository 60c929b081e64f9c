/*
 * Turns a clicked SiCModelGenBasePlateInfoViewModel item into response data. BuildResponseMessage
 * checks the item's type, puts a new base-plate info object holding its plate type on the
 * response, and returns true. Callers such as SiCOrthoExportItem send the message only when true
 * comes back.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 模型底板信息 Builder
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCModelGenBasePlateInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // If either argument is null, the method returns false at once and the response is
            // left untouched.
            if (item == null || response == null)
            {
                return false;
            }

            // Any other item type also returns false, so the response keeps whatever it already
            // had.
            if (item is SiCModelGenBasePlateInfoViewModel modelGenBasePlateInfo)
            {
                response.m_ModelGenBasePlateInfo = new SiSModelGenBasePlateInfo();
                response.m_ModelGenBasePlateInfo.m_ePlateType = modelGenBasePlateInfo.PlateType;
                return true;
            }

            return false;
        }
    }
}
