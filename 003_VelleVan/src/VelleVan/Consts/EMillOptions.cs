/*
 * Eight options, numbered 0 to 7. The values are sequential, not bits, so OR-ing two of them gives
 * a different member rather than both.
 */
namespace VelleVan.Consts
{
    public enum EMillOptions
    {
        BothSides,
        TopSide,
        BottomSide,
        None,
        Dont_use_TES,
        Use_TES,
        LiveNeckControl_On,
        LiveNeckControl_Off
    }
}
