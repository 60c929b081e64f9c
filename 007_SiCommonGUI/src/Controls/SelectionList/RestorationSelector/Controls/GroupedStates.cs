/*
 * Grouping states for restoration selector controls; None is first, so it is the default.
 */
namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Controls
{
    public enum GroupedStates
    {
        None, Grouped, UnGrouped
    }
}
