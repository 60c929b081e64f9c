/*
 * Declares an enum with no named members, so a field of it defaults to 0.
 */
namespace VelleVan.Consts
{
    public enum SiEProductType
    {
    }
}
