namespace SiCommonGUI.Managers
{
    public class SiCQuickHelpManager
    {
    }
}
