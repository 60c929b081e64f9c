/*
 * Stack modes run from 0 to 2; Ignore is the default 0, and SMT_NONE is 2.
 */
namespace VelleVan.Consts
{
    public enum SiEStackModeType
    {
        Ignore,
        EStackModeType_AUTOMATIC,
        SMT_NONE,
    }
}
