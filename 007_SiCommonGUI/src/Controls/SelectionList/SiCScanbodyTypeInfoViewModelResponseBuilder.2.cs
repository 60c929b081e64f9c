/*
 * Puts a new scan-body-type info object, holding the scan-body type of a clicked
 * SiCScanbodyTypeInfoViewModel, on the response. It returns true for that case and false for nulls
 * or other item types, and callers send only on true.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 扫描体类型 Builder
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCScanbodyTypeInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // A null on either argument gives false with the response untouched.
            if (item == null || response == null)
            {
                return false;
            }

            if (item is SiCScanbodyTypeInfoViewModel scanbodyTypeInfo)
            {
                // The object initializer sets the type as the object is made, so the response
                // never sees the info without it.
                response.m_ScanbodyTypeInfo = new SiSScanbodyTypeInfo() { m_eScanbodyType = scanbodyTypeInfo.ScanbodyType };
                return true;
            }

            return false;
        }
    }
}
