/*
 * Fills the shade-color section of a selection-list response with the ID and name of a selected
 * shade-color view model, and returns false for null arguments or items of another type.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;

    #region SiIItemViewModelResponseBuilder

    internal class SiCShadeColorInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
                return false;
            var shadecolor = item as ViewModel.Data.SiCShadeColorInfoViewModel;
            if (shadecolor != null)
            {
                response.m_ShadeColor = new SiSShadeColorInfo();
                response.m_ShadeColor.m_nID = shadecolor.ID;
                // A null name is not copied, so the new section's name keeps its initial value
                // while the ID is always set.
                if (shadecolor.ShadeColorName != null) 
                { 
                    response.m_ShadeColor.m_sShadeColorName = shadecolor.ShadeColorName; 
                }
                return true;
            }
            return false;
        }
    }

    #endregion
}
