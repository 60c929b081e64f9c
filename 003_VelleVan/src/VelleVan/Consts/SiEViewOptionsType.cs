/*
 * Declares an enum with no named members, leaving 0 as its default.
 */
namespace VelleVan.Consts
{
    public enum SiEViewOptionsType
    {
    }
}
