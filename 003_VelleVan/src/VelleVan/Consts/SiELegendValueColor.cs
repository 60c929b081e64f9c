/*
 * Four colors numbered 0 to 3, and CRITICAL is the default.
 */
namespace VelleVan.Consts
{
    public enum SiELegendValueColor
    {
        CRITICAL,
        HIGHLIGHT,
        DEFAULT,
        Background_SiELegendValueColor
    }
}
