/*
 * SiE_VISIBILITY_FALSE is 0 and so the default; SiE_VISIBILITY_TRUE is 1.
 */
namespace VelleVan.Consts
{
    public enum SiEVisibility
    {
        SiE_VISIBILITY_FALSE,
        SiE_VISIBILITY_TRUE
    }
}
