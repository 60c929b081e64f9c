using System.Linq;
using FenraNo.SelectionList;
using SiCommonGUI.Controls.SelectionList;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SidePanel.Controls
{
    /// <summary>
    /// Items of the side panel's view selection: one item per view option type, which an info of
    /// the same type updates.
    /// </summary>
    public class SiCSidePanelViewSelectionModel : FenraNo.SelectionList.SiCSelectionListModel<SiSViewOptionsItemInfo>
    {
        protected override SiISelectionListItem CreateItemModel(SiSViewOptionsItemInfo info)
        {
            SiCSelectionListItemAutoModel itemModel = new SiCSelectionListItemAutoModel(null);
            itemModel.Initialize(info.GetType());
            return itemModel;
        }

        protected override SiISelectionListItem GetItemModel(SiSViewOptionsItemInfo info)
        {
            return Items.OfType<SiCSelectionListItemAutoModel>().FirstOrDefault(item => Equals(item.GetProperty("ViewOptionsItemType"), info.m_eViewOptionsItemType));
        }
    }
}
