/*
 * Declares an enum with no named members; a field of this type defaults to 0.
 */
namespace VelleVan.Consts
{
    public enum SiEProportionInfo
    {
    }
}
