using SiCommonGUI.Controls.SidePanel.Models;

namespace SiCommonGUI.Controls.SidePanel
{
    /// <summary>
    /// The side panel manager of this namespace names the view selection wrapper so.
    /// </summary>
    public class SiCSidePanelViewSelectionWrapper : SiCSidePanelViewSelectionWrapperModel
    {
    }
}
