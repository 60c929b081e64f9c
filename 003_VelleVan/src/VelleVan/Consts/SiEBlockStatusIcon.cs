/*
 * Three values, and BlockTooSmall, not Nothing, is 0 and the default.
 */
namespace VelleVan.Consts
{
    public enum SiEBlockStatusIcon
    {
        BlockTooSmall,
        Nothing,
        Notset
    }
}
