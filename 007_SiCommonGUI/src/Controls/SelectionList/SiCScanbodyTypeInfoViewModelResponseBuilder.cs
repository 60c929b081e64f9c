/*
 * Turns a selected scan-body-type view model into the scan-body-type section of a selection-list
 * response, and reports success through its return value.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;

    #region SiIItemViewModelResponseBuilder

    internal class SiCScanbodyTypeInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
                return false;

            var scanbodyType = item as ViewModel.Data.SiCScanbodyTypeInfoViewModel;
            if (scanbodyType != null)
            {
                // The object initializer builds the section with its type already set before it is
                // stored on the response, replacing any earlier section.
                response.m_ScanbodyTypeInfo = new SiSScanbodyTypeInfo
                {
                    m_eScanbodyType = scanbodyType.ScanbodyType
                };
                return true;
            }
            return false;
        }
    }

    #endregion
}
