/*
 * Five positions numbered 0 to 4; CENTER is default, and LEFT differs from
 * Left_SiEDockItemPosition.
 */
namespace VelleVan.Consts
{
    public enum SiEDockItemPosition
    {
        CENTER,
        LEFT,
        RIGHT,
        ERROR,
        Left_SiEDockItemPosition
    }
}
