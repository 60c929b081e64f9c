/*
 * Three selections numbered 0 to 2, and NONE is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEManualOptionSelection
    {
        SiEManualOptionSelection_NONE,
        SiEManualOptionSelection_Mill_Grind,
        SiEManualOptionSelection_Print
    }
}
