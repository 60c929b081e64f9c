/*
 * Writes the parameter-group type of a selected parameter-group view model into the response
 * message of a selection-list click, and returns false for null arguments or items of another
 * type.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;

    #region SiIItemViewModelResponseBuilder

    internal class SiCParameterGroupItemInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
                return false;

            var parameterGroupItemInfo = item as ViewModel.Data.SiCParameterGroupItemInfoViewModel;
            if (parameterGroupItemInfo != null)
            {
                // A new info object is assigned before its field is set, replacing any section
                // already on the response.
                response.m_ParameterGroupItemInfo = new SiSParameterGroupItemInfo();
                response.m_ParameterGroupItemInfo.m_eParameterGroupType = parameterGroupItemInfo.ParameterGroupType;
                return true;
            }
            return false;
        }
    }

    #endregion
}
