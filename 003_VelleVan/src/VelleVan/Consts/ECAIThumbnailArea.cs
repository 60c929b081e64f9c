/*
 * Eight area values, numbered 0 to 7 in order; Full is 0, so Full is the default.
 */
namespace VelleVan.Consts
{
    public enum ECAIThumbnailArea
    {
        Full,
        Invalid,
        ptAIIThumbnailAreaUndefined,
        Undefined,
        Acquisition,
        Receiver,
        None,
        ECAITT_BASED_ON_AREATYPE
    }
}
