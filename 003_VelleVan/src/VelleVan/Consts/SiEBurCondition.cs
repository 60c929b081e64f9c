/*
 * Fourteen conditions numbered 0 to 13, and burCoSoftCuspOrSlagBroken is the zero default.
 */
namespace VelleVan.Consts
{
    public enum SiEBurCondition
    {
        burCoSoftCuspOrSlagBroken,
        burCoBadCuspOrSlagBroken,
        burCoMaxRuggOrBroached,
        burCoUndetermined,
        burCoOKToNew,
        /// <summary>
        /// Unknown is 5, so it is not the default, and OK is 12.
        /// </summary>
        Unknown,
        NotUsable,
        EdgeBroken,
        EdgeWorn,
        EdgeRough,
        EdgeFractured,
        EdgeDeformed,
        OK,
        OKEnd
    }
}
