namespace SiCommonGUI.Controls.Help
{
    public class SiCHelpBarControl
    {
    }
}
