/*
 * The logout outcome LOGOUT_OK is 0 and the default, and LOGOUT_FAILED is 1.
 */
namespace VelleVan.Consts
{
    public enum SiEPortalLogoutEvent
    {
        LOGOUT_OK,
        LOGOUT_FAILED
    }
}
