/*
 * Seven notification kinds are numbered 0 to 6; InfoRedirectUpdate is the default 0 and
 * NOTIFICATION_INSTALLED is 6.
 */
namespace VelleVan.Consts
{
    public enum SiENotifications
    {
        InfoRedirectUpdate,
        ErrorUpdate,
        Activation,
        InformationOnly,
        NOTIFICATION_WARNING,
        NOTIFICATION_INSTALL_UPDATE,
        NOTIFICATION_INSTALLED
    }
}
