/*
 * Internal toggle states Ignore, Inactive and Active, numbered 0 to 2.
 */
namespace SiCommonGUI.Controls.Acquire;


internal enum SiEToggleActivationStates
{
    Ignore,
    Inactive,
    Active
}
