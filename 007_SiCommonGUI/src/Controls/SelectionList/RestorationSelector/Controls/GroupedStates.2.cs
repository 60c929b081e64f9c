/*
 * Declares grouping states; None is value 0, so a fresh field reads as None.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Controls
{
        #region Enums

    public enum GroupedStates
    {
        None,
        Grouped,
        UnGrouped
    }
        #endregion
}
