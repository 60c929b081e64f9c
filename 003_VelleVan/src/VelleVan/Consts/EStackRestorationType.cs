/*
 * Has no named members, so its only value is the default 0.
 */
namespace VelleVan.Consts
{
    public enum EStackRestorationType
    {
    }
}
