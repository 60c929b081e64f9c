/*
 * Four corners numbered 0 to 3, and LowerRight is the default.
 */
namespace VelleVan.Consts
{
    public enum SiECorner
    {
        LowerRight,
        UpperLeft,
        UpperRight,
        LowerLeft
    }
}
