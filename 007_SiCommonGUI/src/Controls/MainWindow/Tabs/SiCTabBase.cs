namespace SiCommonGUI.Controls.MainWindow.Tabs
{
    public class SiCTabBase
    {
    }
}
