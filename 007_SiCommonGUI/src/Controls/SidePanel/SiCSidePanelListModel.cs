using FenraNo.SelectionList;
using SiCommonGUI.Controls.SelectionList;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SidePanel
{
    /// <summary>
    /// Side panel list of the target's infos of type T; its items are auto item models, and a
    /// subclass finds the item that an info belongs to.
    /// </summary>
    public abstract class SiCSidePanelListModel<T> : FenraNo.SelectionList.SiCSelectionListModel<T>
    {
        protected SiCSidePanelListModel(SiESelectionTarget target)
        {
            GuiElementKey = new SiCSelectionListKey(target);
        }

        /// <summary>
        /// The item of the info, or null if the list has none.
        /// </summary>
        protected abstract SiCSelectionListItemModel GetSidePanelItemInfo(T itemInfo);

        protected override SiISelectionListItem CreateItemModel(T info)
        {
            SiCSelectionListItemAutoModel itemModel = new SiCSelectionListItemAutoModel(null);
            itemModel.Initialize(info.GetType());
            return itemModel;
        }

        protected override SiISelectionListItem GetItemModel(T info)
        {
            return GetSidePanelItemInfo(info);
        }
    }
}
