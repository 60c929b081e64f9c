using VelleVan.Consts;


namespace SiCommonGUI.Controls.StepMenu
{
    /// <summary>
    /// Order is rising relevance, because each member's implicit value is its position. Inserting a
    /// member changes which state wins.
    /// </summary>
    public enum SiEStepMenuPriorities
    {
        // Normal operations e.g. browsing, editing
        Normal,

        // A normal menu of the home acquisition, preferred over the other normal menus of its node
        IncreaseBecauseItIsHomeAcquisitionStepMenu,


        // Mill Progress, eg. " Mill Progress: 50 %"
        MillProgress,

        /// <summary>
        /// This sits between mill progress and the work indicator, so it outranks progress display.
        /// </summary>
        MillDeviceInteraction,

        // Work indicator
        WorkIndicator,

        // Notifications
        Notify,

        // A dialog is the most relevant information to the user.!
        UserRequest
    }
}
