/*
 * Fills the shade-guide section of a selection-list response with the ID and name of a selected
 * shade-guide view model, and returns false for null arguments or items of another type.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;

    #region SiIItemViewModelResponseBuilder

    internal class SiCShadeGuideInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
                return false;
            var shadeguide = item as ViewModel.Data.SiCShadeGuideInfoViewModel;
            if (shadeguide != null)
            {
                response.m_ShadeGuide = new SiSShadeGuideInfo();
                response.m_ShadeGuide.m_nID = shadeguide.ID;
                // A null guide name is skipped, so the freshly created section keeps its initial
                // name while the ID is always set.
                if (shadeguide.ShadeGuideName != null) 
                { 
                    response.m_ShadeGuide.m_sShadeGuideName = shadeguide.ShadeGuideName; 
                }
                
                return true;
            }
            return false;
        }
    }

    #endregion
}
