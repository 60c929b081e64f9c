/*
 * Internal pennant states numbered 0 to 5, with Ignore as default.
 */
namespace SiCommonGUI.Controls.Acquire;

internal enum SiEPennantStates
{
    Ignore,
    NoPennant,
    Reference,
    Pending,
    Correlated,
    Failed
}
