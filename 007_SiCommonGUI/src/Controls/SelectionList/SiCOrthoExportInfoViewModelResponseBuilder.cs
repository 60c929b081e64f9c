/*
 * Fills the ortho-export section of a selection-list response with the item function of a selected
 * ortho-export view model, and reports through its return value whether it recognised the item.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;

    #region SiIItemViewModelResponseBuilder

    internal class SiCOrthoExportInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
                return false;

            var orthoExportInfo = item as ViewModel.Data.SiCOrthoExportInfoViewModel;
            if (orthoExportInfo != null)
            {
                // A new info object replaces any earlier one, so only the item function is carried
                // over.
                response.m_OrthoExportInfo = new SiSOrthoExportInfo();
                response.m_OrthoExportInfo.m_eItemFunction = orthoExportInfo.ItemFunction;
                return true;
            }
            return false;
        }
    }

    #endregion
}
