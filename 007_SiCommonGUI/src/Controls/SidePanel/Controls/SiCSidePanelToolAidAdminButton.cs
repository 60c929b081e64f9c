namespace SiCommonGUI.Controls.SidePanel.Controls
{
    /// <summary>
    /// The tool aid button of the administration's tool aids; it sends its clicks as admin
    /// tool aid infos.
    /// </summary>
    public class SiCSidePanelToolAidAdminButton : SiCSidePanelToolAidButton
    {
    }
}
