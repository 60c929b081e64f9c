/*
 * Eight actions numbered 0 to 7; eCA_Delete, not eCA_Start, is the default.
 */
namespace VelleVan.Consts
{
    public enum SiECountdownAction
    {
        eCA_Delete,
        eCA_Inital,
        eCA_Start,
        eCA_Restart,
        MCG_MOVIE,
        MCG_RESTART,
        MCG_START,
        MCG_STOP
    }
}
