/*
 * Notification kinds for restoration selector controls, including lock, working, mill-progress and
 * denied states.
 */
namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Controls
{
    public enum NotificationStates
    {
        /// <summary>
        /// As the first member, None is value zero and thus the default.
        /// </summary>
        None,

        Error,

        Exclamation,

        Question,

        Asterisk,

        Locked,

        Unlocked,

        Working,

        /// <summary>
        /// Visualisation denied
        /// </summary>
        Denied,

        Ok,

        MillProgress,

        MilledCutter,

        MilledGrinder,

        Todo,
    }
}
