/*
 * Internal frame states Ignore, Neutral and Red, numbered 0, 1 and 2.
 */
namespace SiCommonGUI.Controls.Acquire;

internal enum SiEFrameStates
{
    Ignore,
    Neutral,
    Red
}
