/*
 * Copies the multi-unit abutment ID of a selected item into the response message of a
 * selection-list click, and leaves items of any other type to other builders.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;

    #region SiIItemViewModelResponseBuilder

    internal class SiCMultiUnitAbutementInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
                return false;
            // The as-cast yields null for any other item type, so the method returns false and
            // response keeps its previous contents.
            var multiUnitAbutementInfo = item as ViewModel.Data.SiCMultiUnitAbutmentInfoViewModel;
            if (multiUnitAbutementInfo != null)
            {
                SiSMultiUnitAbutmentInfo selectedInfo = new SiSMultiUnitAbutmentInfo();
                selectedInfo.m_uiMultiUnitAbutmentID = multiUnitAbutementInfo.MultiUnitAbutmentID;
                response.m_MultiUnitAbutmentInfo = selectedInfo;
                return true;
            }
            return false;
        }
    }

    #endregion
}
