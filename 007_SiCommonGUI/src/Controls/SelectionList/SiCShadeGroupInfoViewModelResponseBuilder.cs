/*
 * Fills the shade-group section of a selection-list response with the ID and name of a selected
 * shade-group view model, and returns false for null arguments or items of another type.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;

    #region SiIItemViewModelResponseBuilder

    internal class SiCShadeGroupInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
                return false;

            var shadegroup = item as ViewModel.Data.SiCShadeGroupInfoViewModel;
            if (shadegroup != null)
            {
                response.m_ShadeGroup = new SiSShadeGroupInfo();
                response.m_ShadeGroup.m_nID = shadegroup.ID;
                // A null group name is skipped, so the new section keeps its initial name value
                // while the ID is always written.
                if (shadegroup.ShadeGroupName != null) 
                { 
                    response.m_ShadeGroup.m_sShadeGroupName = shadegroup.ShadeGroupName; 
                }
                return true;
            }
            return false;
        }
    }

    #endregion
}
