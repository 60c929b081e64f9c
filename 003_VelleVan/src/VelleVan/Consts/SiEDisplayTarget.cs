/*
 * Four targets numbered 0 to 3, and eBackIllumination is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEDisplayTarget
    {
        eBackIllumination,
        eFrontIllumination,
        eNoIllumination,
        ePanorama
    }
}
