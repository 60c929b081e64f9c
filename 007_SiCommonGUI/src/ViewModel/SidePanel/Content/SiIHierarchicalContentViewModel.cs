/*
 * Exposes a settable nested side panel content for hierarchical view models.
 */
namespace SiCommonGUI.ViewModel.SidePanel.Content; 

public interface SiIHierarchicalContentViewModel {
     public SiCSidePanelContentViewModel SubContent { get; set; }
}
