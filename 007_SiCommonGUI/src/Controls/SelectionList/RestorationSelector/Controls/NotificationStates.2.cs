/*
 * Declares fourteen notification states numbered 0 to 13 in order; None, value 0, is what an unset
 * field holds.
 */
using VelleVan.Consts;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Controls
{
        #region Enums

    public enum NotificationStates
    {
        None,    // Logo
        Error,
        Exclamation,
        Question,
        Asterisk,
        Locked,
        Unlocked,
        Working,
        Denied,
        Ok,
        MillProgress,
        MilledCutter,
        MilledGrinder,
        Todo
    }
        #endregion
}
