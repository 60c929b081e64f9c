namespace SiCommonGUI.Controls.SidePanel.Controls
{
    public class SiCSidePanelViewSelectionModel
    {
    }
}
