/*
 * Has no members; the default value 0 is its only value and has no name.
 */
namespace VelleVan.Consts
{
    public enum EMillMode
    {
    }
}
