/*
 * Internal slide bar directions: Ascending (value 0) and Descending (value 1).
 */
namespace SiCommonGUI.Controls;

internal enum SiESlideBarDirection
{
    Ascending,
    Descending
}
