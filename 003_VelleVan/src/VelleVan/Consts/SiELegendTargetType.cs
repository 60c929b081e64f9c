/*
 * Two types: eMultiple is 0 and E_LEGEND_TARGET_TYPE_3D is 1.
 */
namespace VelleVan.Consts
{
    public enum SiELegendTargetType
    {
        eMultiple,
        E_LEGEND_TARGET_TYPE_3D
    }
}
