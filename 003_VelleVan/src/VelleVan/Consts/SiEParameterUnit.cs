/*
 * Parameter units are numbered 0 to 18 in order. NONE is last at 18, so a field left at its
 * default holds SiDegree, which is 0.
 */
namespace VelleVan.Consts
{
    public enum SiEParameterUnit
    {
        SiDegree,
        SiMillimetre,
        SiPercent,
        SiMicroMetre,
        NM,
        UM,
        MM,
        CM,
        DEG,
        RAD,
        CM2,
        MM2,
        UM2,
        NM2,
        CM3,
        MM3,
        UM3,
        NM3,
        NONE
    }
}
