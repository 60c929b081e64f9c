/*
 * Writes the UUID of a clicked SiCPatientViewModel onto the response and returns true, or returns
 * false for null arguments or any other item type.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 病人相关 Builder
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCPatientViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // A null on either side returns false before anything is written.
            if (item == null || response == null)
            {
                return false;
            }

            // Unlike builders that attach a sub-object, this one writes the UUID straight onto the
            // response's own field.
            if (item is SiCommonGUI.ViewModel.Data.SiCPatientViewModel patientInfo)
            {
                response.m_sUUID = patientInfo.UUID;
                return true;
            }

            return false;
        }
    }
}
