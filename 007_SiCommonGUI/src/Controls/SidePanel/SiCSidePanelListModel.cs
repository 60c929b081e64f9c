namespace SiCommonGUI.Controls.SidePanel
{
    public class SiCSidePanelListModel<T>
    {
    }
}
