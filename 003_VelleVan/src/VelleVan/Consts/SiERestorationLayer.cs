/*
 * Layers run from 0 to 2, with SiE_RESTORATION_LAYER_UNDEFINED as the default 0.
 */
namespace VelleVan.Consts
{
    public enum SiERestorationLayer
    {
        SiE_RESTORATION_LAYER_UNDEFINED,
        RestorationLayer_BASE,
        RestorationLayer_TOP
    }
}
