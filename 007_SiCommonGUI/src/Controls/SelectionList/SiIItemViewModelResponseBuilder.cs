using VelleVan;
using VelleVan.Consts;
using FenraNo.Collections;
using FenraNo.SelectionList;
using SiServiceAgent;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// The response is passed by ref so an implementation can replace the caller's object, not just
    /// change it. Return false when the item left it unchanged.
    /// </summary>
    internal interface SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// Method to update the specific <c>SiSMessageWFASelectionListData</c>.
        /// </summary>
        /// <param name="item">The item to build the response for.</param>
        /// <param name="response">The response to update.</param>
        /// <returns>true if the item was changed successfully.
        /// Otherwise false.</returns>
        bool BuildResponseMessage( SiISelectionListItem item, ref SiSMessageWFASelectionListData response );
    }
}
