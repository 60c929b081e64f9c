/*
 * Two values: SINGLE_CLICK is 0 and DOUBLE_CLICK is 1.
 */
namespace VelleVan.Consts
{
    public enum SiEMouseClick
    {
        SINGLE_CLICK,
        DOUBLE_CLICK
    }
}
