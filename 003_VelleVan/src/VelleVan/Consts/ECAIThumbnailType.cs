/*
 * Declares no members, so its only value is the default 0, which has no name.
 */
namespace VelleVan.Consts
{
    public enum ECAIThumbnailType
    {
    }
}
