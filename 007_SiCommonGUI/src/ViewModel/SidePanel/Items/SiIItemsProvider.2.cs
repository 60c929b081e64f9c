using System.ComponentModel;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    /// <summary>
    /// Defines the behavior of a view-model, which provides items.
    /// </summary>
    public interface SiIItemsProvider
    {
        /// <summary>
        /// View over the provided items. Sorting, filtering and grouping are applied here without
        /// changing the source collection.
        /// </summary>
        ICollectionView ItemsView { get; }

        /// <summary>
        /// Item currently selected in ItemsView. Null means no selection.
        /// </summary>
        object SelectedItem { get; set; }
    }
}
