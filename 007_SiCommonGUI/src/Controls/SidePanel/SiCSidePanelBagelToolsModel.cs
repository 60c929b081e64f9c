/*
 * Finds the side-panel list entry for a bagel item by comparing the BagelItemType value stored in
 * each entry's dynamic object with the item info's type.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Controls.SidePanel
{
    public class SiCSidePanelBagelToolsModel : SiCSidePanelListModel<SiSBagelItemInfo>
    {
        public SiCSidePanelBagelToolsModel(SiESelectionTarget target) : base(target) { }

        protected override SiCSelectionListItemModel GetSidePanelItemInfo(SiSBagelItemInfo itemInfo)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                // Any entry that is not an auto model throws InvalidCastException here.
                SiCSelectionListItemAutoModel itemAutoModel = (SiCSelectionListItemAutoModel)Items[i];
                SiEBagelItemType itemType;
                // The first matching entry wins; entries lacking the key are skipped.
                if (itemAutoModel.DynamicObject.TryGetValue<SiEBagelItemType>("BagelItemType", out itemType)
                    && itemType == itemInfo.m_eBagelItemType)
                    return (SiCSelectionListItemModel)Items[i];
            }
            // Returns null for an empty list or when no entry matches.
            return null;
        }
    }
}
