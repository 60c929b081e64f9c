/*
 * Lists user-management actions; the upper-case names alias the eAT_ values, so one switch cannot
 * use both spellings as case labels.
 */
namespace VelleVan.Consts
{
    /// <summary>
    /// available user actions
    /// </summary>
    public enum SiEActionType
    {
        eAT_Ignore = 0,
        eAT_HubNotAvailable = 1,
        eAT_EnterProfile = 2,
        eAT_SwitchUser = 3,
        eAT_Logout = 4,
        eAT_StartApplicationRestart = 5,
        INVALID_DEVICE = eAT_HubNotAvailable,
        PROFILE = eAT_EnterProfile,
        SWITCH_USER = eAT_SwitchUser,
        LOGOUT = eAT_Logout,
        RESTART = eAT_StartApplicationRestart,
    }
}
