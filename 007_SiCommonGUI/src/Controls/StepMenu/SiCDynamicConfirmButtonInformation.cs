namespace SiCommonGUI.Controls.StepMenu
{
    public class SiCDynamicConfirmButtonInformation
    {
    }
}
