/*
 * Four popup corners are numbered 0 to 3, with UpperLeft as the default 0.
 */
namespace VelleVan.Consts
{
    public enum SiEPopupCorner
    {
        UpperLeft,
        UpperRight,
        LowerLeft,
        LowerRight,
    }
}
