/*
 * Declares an enum without named members, so only its default 0 applies.
 */
namespace VelleVan.Consts
{
    public enum SiEStackType
    {
    }
}
