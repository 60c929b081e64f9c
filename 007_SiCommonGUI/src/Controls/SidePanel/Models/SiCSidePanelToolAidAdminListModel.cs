/*
 * Selection list model for tool aid admin items, grouped with the default side panel group
 * description and created hidden. Its base-typed add, update and remove methods cast to
 * SiSToolAidAdminItemInfo and delegate to the typed base implementation.
 */
using VelleVan.Consts;

using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.SidePanel.Controls;

using FenraNo.Base;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SidePanel.Models
{
    public class SiCSidePanelToolAidAdminListModel : SiCSelectionListCtrlModel<SiSToolAidAdminItemInfo, SiCSidePanelToolAidAdminButton>, SiISelectionList, SiISelectionList<SiSListItemInfoBase, SiESelectionListType>
    {
        #region Public Constructors

        public SiCSidePanelToolAidAdminListModel()
        {
            ItemsViewSource.GroupDescriptions.Add(SiCSidePanelItemGroupDescription.Default);
            IsVisible = false;
        }

        #endregion Public Constructors

        #region "ISelectionList"

        /// <summary>
        /// A non-null info of another type makes the cast throw InvalidCastException. These methods
        /// hide the base methods rather than override them.
        /// </summary>
        public new void AddItem(SiSListItemInfoBase info)
        {
            base.AddItem((SiSToolAidAdminItemInfo)info);
        }

        public new bool UpdateItem(SiSListItemInfoBase info)
        {
            return base.UpdateItem((SiSToolAidAdminItemInfo)info);
        }

        public new bool RemoveItem(SiSListItemInfoBase info)
        {
            return base.RemoveItem((SiSToolAidAdminItemInfo)info);
        }

        /// <summary>
        /// Explicit interface property that reads and writes the base GuiElementKey.
        /// </summary>
        SiCSelectionListKey  SiISelectionList.GuiElementKey { get => base.GuiElementKey; set => base.GuiElementKey = value; }

        #endregion "ISelectionList"
    }
}
