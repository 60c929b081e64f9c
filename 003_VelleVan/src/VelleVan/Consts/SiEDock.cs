/*
 * Three dock sides numbered 0 to 2, and e_Left is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEDock
    {
        e_Left,
        e_Top,
        e_Bottom,
    }
}
