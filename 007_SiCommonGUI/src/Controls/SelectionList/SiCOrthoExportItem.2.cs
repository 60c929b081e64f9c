using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 正畸实体选择
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiCTilePresenterItemControl" />
    class SiCOrthoExportItem : SiCTilePresenterItemControl
    {
        /// <summary>
        /// Override this method to provide custom behavior when an item is clicked
        /// </summary>
        /// <param name="item">The <see cref="FenraNo.SelectionList.SiISelectionListItem"/></param>
        /// <param name="clickType">The <see cref="VelleVan.Consts.SiESelectionClickType"/></param>
        protected override void OnItemClicked(SiISelectionListItem item, SiESelectionClickType clickType)
        {
            // A null click is ignored, so neither a builder nor a message is created.
            if (item == null)
            {
                return;
            }

            // Every reply from this tile targets the ortho export list, like the replies of
            // SiCOrthoExportControl, whatever the item type; the builder adds the item's own data.
            SiSMessageWFASelectionListData response = new SiSMessageWFASelectionListData()
            {
                selectionListKey = new SiCSelectionListKey(SiESelectionTarget.Selection_OrthoExport),
                selectionClickType = clickType
            };

            SiIItemViewModelResponseBuilder builder = SiCItemViewModelResponseFactory.CreateResponseBuilder(item);

            // The message is sent only when a builder exists and accepts this item type; otherwise
            // the click is dropped without a reply.
            if (builder != null && builder.BuildResponseMessage(item, ref response))
            {
                SiCSelectionListManager.Instance.Send(response);
            }
        }
    }
}
