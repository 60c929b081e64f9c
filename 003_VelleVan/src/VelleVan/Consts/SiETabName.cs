/*
 * Declares an enum with no named members; a field of it holds 0 by default.
 */
namespace VelleVan.Consts
{
    public enum SiETabName
    {
    }
}
