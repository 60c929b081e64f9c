namespace SiCommonGUI.Controls.StepMenu
{
    public class SiCUserRequestStepMenuAdapter
    {
    }
}
