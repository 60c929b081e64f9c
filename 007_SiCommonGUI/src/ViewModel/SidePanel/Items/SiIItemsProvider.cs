/*
 * Exposes an items collection view and a settable, untyped selected item.
 */
using System.ComponentModel;

namespace SiCommonGUI.ViewModel.SidePanel.Items; 

public interface SiIItemsProvider {
    public ICollectionView ItemsView { get; }

    public object                   SelectedItem { get; set; }
    
}
