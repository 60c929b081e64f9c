/*
 * No member is named, so the default 0 prints as "0".
 */
namespace VelleVan.Consts
{
    public enum SiEDMUMagazineInputMode
    {
    }
}
