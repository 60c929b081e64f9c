namespace SiCommonGUI.Controls.SidePanel
{
    public class SiCSidePanelViewSelectionWrapper
    {
    }
}
