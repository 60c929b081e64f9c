/*
 * The single member, INVALID, is 0 and so the default.
 */
namespace VelleVan.Consts
{
    public enum SiETooltipDetails
    {
        INVALID,
    }
}
