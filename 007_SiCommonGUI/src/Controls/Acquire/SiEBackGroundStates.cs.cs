/*
 * Internal enum whose only named member is Ignore, with value 0.
 */
namespace SiCommonGUI.Controls.Acquire;

internal enum SiEBackGroundStates
{
    Ignore
}
