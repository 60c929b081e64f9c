namespace FenraNo.CustomControls
{
    public class SiCSidePanelWindow
    {
    }
}
