/*
 * There are two user context data types: UNDEFINED is 0, and GET_ACTIVE is 1.
 */
namespace VelleVan.Consts
{
    public enum SiEPortalUserContextDataType
    {
        SI_PORTAL_USER_CONTEXT_DATA_UNDEFINED,
        SI_PORTAL_USER_CONTEXT_DATA_GET_ACTIVE
    }
}
