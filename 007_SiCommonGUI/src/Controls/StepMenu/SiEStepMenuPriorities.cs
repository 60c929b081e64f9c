/*
 * Step menu priorities with explicit values from Normal at 0 to UserRequest at 5.
 */
namespace SiCommonGUI.Controls.StepMenu
{
    public enum SiEStepMenuPriorities
    {
        Normal = 0,
        MillProgress = 1,
        MillDeviceInteraction = 2,
        WorkIndicator = 3,
        Notify = 4,
        UserRequest = 5
    }
}
