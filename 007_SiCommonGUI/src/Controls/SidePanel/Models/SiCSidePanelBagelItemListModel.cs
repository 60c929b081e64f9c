using VelleVan.Consts;

using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.SidePanel.Controls;

namespace SiCommonGUI.Controls.SidePanel.Models
{
    /// <summary>
    /// List model of the bagel tools shown in the side panel, one side panel button per item.
    /// </summary>
    public class SiCSidePanelBagelItemListModel : SiCSelectionListCtrlModel<SiSBagelItemInfo, SiCIconPresenterButtonSidePanel>
    {
        public SiCSidePanelBagelItemListModel()
        {
        }

        /// <summary>
        /// A list keyed by the given selection target.
        /// </summary>
        public SiCSidePanelBagelItemListModel(SiESelectionTarget target)
        {
            GuiElementKey = new SiCSelectionListKey(target);
        }
    }
}
