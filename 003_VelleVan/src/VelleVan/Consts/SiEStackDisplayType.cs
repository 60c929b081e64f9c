/*
 * The single member, Stack, is 0 and so the default.
 */
namespace VelleVan.Consts
{
    public enum SiEStackDisplayType
    {
        Stack,
    }
}
