/*
 * Its only member, R_UNDEFINED, is 0, the value that a default instance holds.
 */
namespace VelleVan.Consts
{
    public enum ERegion
    {
        R_UNDEFINED
    }
}
