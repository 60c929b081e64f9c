/*
 * Tile control for ortho-export entries. On a click it builds a selection-list response tagged
 * with the ortho-export target and the click type, lets a builder chosen for the item add that
 * item's data, and sends the result through the shared selection-list manager.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using System.Windows;
    using System.Windows.Controls;
    using VelleVan;
    using VelleVan.Consts;
    using FenraNo.SelectionList;

    internal class SiCOrthoExportItem : SiCTilePresenterItemControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SiCOrthoExportItem()
        {

        }

        /// <summary>
        /// OnItemClicked
        /// </summary>
        /// <param name="item"></param>
        /// <param name="clickType"></param>
        protected override void OnItemClicked(SiISelectionListItem item, SiESelectionClickType clickType)
        {
            if (item == null)
                return;

            SiSMessageWFASelectionListData response = new SiSMessageWFASelectionListData();
            response.selectionListKey = new SiCSelectionListKey(VelleVan.Consts.SiESelectionTarget.SI_E_SELECTION_TARGET_ORTHO_EXPORT_INFO);
            response.selectionClickType = clickType;

            SiIItemViewModelResponseBuilder responseBuilder = SiCItemViewModelResponseFactory.CreateResponseBuilder(item);
            // The message is sent only when a builder exists for the item and reports success;
            // otherwise the click is dropped without any notice.
            if (responseBuilder != null && responseBuilder.BuildResponseMessage(item, ref response))
            {  
               SiCSelectionListManager.Instance.Send(response);
            }
        }
    }

}
