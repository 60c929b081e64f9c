/*
 * Sliding states of a side panel control; NotSupported is the default.
 */
namespace SiCommonGUI.Controls.SidePanel.Controls
{
    public enum SiESlidingStates
    {
        NotSupported,
        Disabled,
        Enabled,
        Sliding
    }
}
