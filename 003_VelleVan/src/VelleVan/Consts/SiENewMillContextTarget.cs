/*
 * Five context targets are numbered 0 to 4; RESTORATION comes first, so it is the default.
 */
namespace VelleVan.Consts
{
    public enum SiENewMillContextTarget
    {
        RESTORATION,
        Calibration,
        Bur,
        Both,
        NEW_MILL_CONTEXT_TARGET_GUI
    }
}
