/*
 * Puts the UUID of a selected patient view model into the response of a selection-list click; for
 * null arguments or other item types it returns false and leaves response as it was.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;

    #region SiIItemViewModelResponseBuilder

    internal class SiCPatientViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
                return false;

            var patientViewModel = item as ViewModel.Data.SiCPatientViewModel;
            if (patientViewModel != null)
            {
                // The UUID goes into a top-level field, not a nested info object.
                response.m_sUUID = patientViewModel.UUID;
                return true;
            }
            return false;
        }
    }

    #endregion
}
