/*
 * Declares no members, so only the default value 0 exists, and it has no name.
 */
namespace VelleVan.Consts
{
    public enum ECAIThumbnailModify
    {
    }
}
