/*
 * Declares an internal, bool-returning comparison between a SiISelectionListItem and a
 * SiSListItemInfoBase.
 */
using VelleVan.Consts;


namespace SiCommonGUI.Controls.SelectionList {
    interface SiISelectionListItemViewModelComparer {
        bool Compare(FenraNo.SelectionList.SiISelectionListItem x, SiSListItemInfoBase y);
    }
}
