/*
 * Holds a single member, Trash, which is 0 and so also the default.
 */
namespace VelleVan.Consts
{
    public enum ECAIThumbnailFilter
    {
        Trash
    }
}
