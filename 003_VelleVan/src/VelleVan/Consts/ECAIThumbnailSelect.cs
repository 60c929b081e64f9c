/*
 * Has no named members; a default instance holds the unnamed value 0.
 */
namespace VelleVan.Consts
{
    public enum ECAIThumbnailSelect
    {
    }
}
