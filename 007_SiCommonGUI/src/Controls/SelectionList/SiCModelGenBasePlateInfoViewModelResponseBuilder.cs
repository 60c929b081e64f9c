/*
 * Turns a selected base-plate view model into the base-plate section of a selection-list response
 * message, so that whoever handles a tile click can fill the message and then send it.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;

    #region SiIItemViewModelResponseBuilder

    internal class SiCModelGenBasePlateInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // Returns false without touching response when either argument is null.
            if (item == null || response == null)
                return false;

            var modelGenBasePlateInfo = item as ViewModel.Data.SiCModelGenBasePlateInfoViewModel;
            if (modelGenBasePlateInfo != null)
            {
                // A new section replaces any earlier one before the plate type is copied in.
                response.m_ModelGenBasePlateInfo = new SiSModelGenBasePlateInfo();
                response.m_ModelGenBasePlateInfo.m_ePlateType = modelGenBasePlateInfo.PlateType;
                return true;
            }
            return false;
        }
    }

    #endregion
}
