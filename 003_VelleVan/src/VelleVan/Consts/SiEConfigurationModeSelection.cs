/*
 * Three selections numbered 0 to 2, and NONE is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEConfigurationModeSelection
    {
        SiEConfigurationModeSelection_NONE,
        SiEConfigurationModeSelection_PerFileAdded,
        SiEConfigurationModeSelection_Manual
    }
}
