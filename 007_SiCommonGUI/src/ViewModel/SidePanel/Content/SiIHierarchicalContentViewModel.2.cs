using SiCommonGUI.ViewModel.SidePanel.Adapters;
using VelleVan;

namespace SiCommonGUI.ViewModel.SidePanel.Content
{
    /// <summary>
    /// Defines the behavior of a SidePanel Content view model, which provides a hierarchical view.
    /// </summary>
    public interface SiIHierarchicalContentViewModel
    {
        /// <summary>
        /// Nested content shown one level below this content. It is settable so that the hierarchy
        /// can be walked into and back out by swapping this value. Null means no nested level is
        /// open.
        /// </summary>
        SiCSidePanelContentViewModel SubContent { get; set; }
    }
}
