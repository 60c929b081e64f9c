/*
 * Declares an enum with no named members; its fields default to 0.
 */
namespace VelleVan.Consts
{
    public enum SiEStackExport
    {
    }
}
