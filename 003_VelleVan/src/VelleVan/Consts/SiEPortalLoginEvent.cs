/*
 * The login outcome SI_PORTAL_LOGIN_SUCCEED is 0, and SI_PORTAL_LOGIN_FAILED is 1.
 */
namespace VelleVan.Consts
{
    public enum SiEPortalLoginEvent
    {
        SI_PORTAL_LOGIN_SUCCEED,
        SI_PORTAL_LOGIN_FAILED
    }
}
