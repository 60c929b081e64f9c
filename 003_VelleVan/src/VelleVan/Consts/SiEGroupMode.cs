/*
 * Twelve modes with the values 0 to 11 in declaration order, so EGM_NoGroup is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEGroupMode
    {
        EGM_NoGroup,
        EGM_SingleGroup,
        EGM_Bridge,
        RestorationSelectionListGroupMode_Grouped,
        /// <summary>
        /// RestorationSelectionListGroupMode_Ungrouped is 4 and UnGrouped 5, so they never compare
        /// equal.
        /// </summary>
        RestorationSelectionListGroupMode_Ungrouped,
        UnGrouped,
        GroupLocked,
        GROUPMODE_INVALID,
        Ignore,
        SI_GROUPMODE_COLLAPSED_TO_SELECTION,
        SI_GROUPMODE_CAN_COLLAPSE_TO_SELECTION,
        SI_GROUPMODE_DO_NOT_TOUCH
    }
}
