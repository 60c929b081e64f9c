/*
 * Ten components numbered 0 to 9, and Undefined is the default.
 */
namespace VelleVan.Consts
{
    public enum SiELogComponent
    {
        Undefined,
        IAU,
        Probe,
        PHS,
        PhsSmc,
        SPU,
        Laser,
        UPS,
        RF,
        Service
    }
}
