/*
 * Context data types run from 0 to 2, and the UNDEFINED member is the default 0.
 */
namespace VelleVan.Consts
{
    public enum SiEPortalCommonContextDataType
    {
        SI_PORTAL_COMMON_CONTEXT_UNDEFINED,
        SI_PORTAL_COMMON_CONTEXT_DATE_TIME,
        SI_PORTAL_COMMON_CONTEXT_TIMEZONE
    }
}
