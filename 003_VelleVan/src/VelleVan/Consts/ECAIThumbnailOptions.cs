/*
 * Has no members at all, so its only value is the default 0, which has no name.
 */
namespace VelleVan.Consts
{
    public enum ECAIThumbnailOptions
    {
    }
}
