/*
 * MMC_INVALID is its only member; it has the value 0, the default of the type.
 */
namespace VelleVan.Consts
{
    public enum EMagazineChangeMode
    {
        MMC_INVALID
    }
}
