/*
 * Six colors numbered 0 to 5, and None is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEDotPresenterItemColor
    {
        None,
        Yellow,
        Orange,
        Red,
        Green,
        Gray
    }
}
