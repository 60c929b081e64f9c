/*
 * Selection list model in which each item model holds a TControl that shows and matches its info.
 * Item models are built in CreateItemModel and found again by asking each control whether it
 * matches an info. Each control is given the list's key when its item is added.
 */
using System.Windows.Data;
using FenraNo.SelectionList;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Selection list whose items show their info through controls of type TControl. An info
    /// belongs to the item whose control says it matches; the controls carry the list's key.
    /// </summary>
    public class SiCSelectionListCtrlModel<TInfo, TControl> : SiCSelectionListModel<TInfo>
        where TInfo : SiSListItemInfoBase
        where TControl : SiCIconPresenterButton
    {
        public SiCSelectionListCtrlModel()
        {
            // The view source takes the Items collection itself as its source, not a copy.
            ItemsViewSource = new CollectionViewSource { Source = Items };
        }

        public CollectionViewSource ItemsViewSource { get; private set; }

        protected override SiISelectionListItem CreateItemModel(TInfo info)
        {
            SiCSelectionListItemCtrlModel<TInfo, TControl> itemModel = new SiCSelectionListItemCtrlModel<TInfo, TControl>();
            itemModel.Initialize(info);
            return itemModel;
        }

        protected override SiISelectionListItem GetItemModel(TInfo info)
        {
            foreach (SiISelectionListItem item in Items)
            {
                SiCSelectionListItemCtrlModel<TInfo, TControl> itemModel = item as SiCSelectionListItemCtrlModel<TInfo, TControl>;
                // The first matching control wins, items of another model type are skipped, and
                // null means no item holds the info.
                if (itemModel != null && itemModel.ItemControl.IsInfoMatchesTo(info))
                {
                    return item;
                }
            }
            return null;
        }

        protected override void OnItemAdded(TInfo info, SiISelectionListItem itemModel)
        {
            SiCSelectionListItemCtrlModel<TInfo, TControl> ctrlModel = itemModel as SiCSelectionListItemCtrlModel<TInfo, TControl>;
            if (ctrlModel != null)
            {
                // The key is set before the base handling runs, so the control's responses carry
                // it.
                ctrlModel.ItemControl.ListKey = GuiElementKey;
            }
            base.OnItemAdded(info, itemModel);
        }
    }
}
