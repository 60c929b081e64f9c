/*
 * Fills new pick-point info on the response from a clicked SiCPickPointInfoViewModel: the ID, the
 * X/Y position and up to four optional strings. It returns true once the item matches, whichever
 * of the strings are present. For null arguments or other item types it returns false, and the
 * caller then sends nothing.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 拾取点原始参数 Builder
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCPickPointInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // A null item or response returns false without creating pick-point info.
            if (item == null || response == null)
            {
                return false;
            }

            if (item is SiCPickPointInfoViewModel modelGenPPInfo)
            {
                // A new pick-point object replaces any earlier one. The ID and both coordinates
                // are then copied without checks.
                response.m_PickPointInfo = new SiSPickPointInfo();
                response.m_PickPointInfo.m_uiID = modelGenPPInfo.ID;
                response.m_PickPointInfo.m_dPositionX = modelGenPPInfo.PositionX;
                response.m_PickPointInfo.m_dPositionY = modelGenPPInfo.PositionY;
                // Each of the four string fields is copied only when it is non-null; a null
                // property leaves that field as the new object holds it. For example, a null
                // Manufacturer with a set ToothColor fills only the tooth colour.
                if (modelGenPPInfo.Manufacturer != null)
                {
                    response.m_PickPointInfo.m_sManufacturer = modelGenPPInfo.Manufacturer;
                }
                if (modelGenPPInfo.RestorationLabel != null)
                {
                    response.m_PickPointInfo.m_sRestorationLabel = modelGenPPInfo.RestorationLabel;
                }
                if (modelGenPPInfo.RestorationColor != null)
                {
                    response.m_PickPointInfo.m_sRestorationColor = modelGenPPInfo.RestorationColor;
                }
                if (modelGenPPInfo.ToothColor != null)
                {
                    response.m_PickPointInfo.m_sToothColor = modelGenPPInfo.ToothColor;
                }
                return true;
            }

            return false;
        }
    }
}
