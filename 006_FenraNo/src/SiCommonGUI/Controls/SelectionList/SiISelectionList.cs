namespace SiCommonGUI.Controls.SelectionList
{
    using VelleVan.Consts;
    using FenraNo.SelectionList;

    /// <summary>
    /// A selection list that also carries a sort direction; through SiISelectionList it still has
    /// to supply GuiElementKey and the generic list members.
    /// </summary>
    public interface SiISortedSelectionList : SiISelectionList
    {
        /// <summary>
        /// Gets or sets the sort direction of the list.
        /// </summary>
        System.ComponentModel.ListSortDirection SortDirection { get; set; }
    }

    /// <summary>
    /// Interface to any selection list.
    /// </summary>
    public interface SiISelectionList : SiISelectionList<SiSListItemInfoBase, VelleVan.Consts.SiESelectionListType>
    {
        /// <summary>
        /// Gets or sets the selection list key of a GUI element.
        /// </summary>
        SiCSelectionListKey GuiElementKey { get; set; }
    }
}
