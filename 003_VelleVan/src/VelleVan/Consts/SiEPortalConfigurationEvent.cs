/*
 * Configuration events are numbered 0 to 4; INVALIDEVENT is 0, and
 * SI_E_CONFIGURATION_EVENT_INVALID is 2.
 */
namespace VelleVan.Consts
{
    public enum SiEPortalConfigurationEvent
    {
        INVALIDEVENT,
        CONFIGURATION_CHANGED,
        SI_E_CONFIGURATION_EVENT_INVALID,
        SI_E_CONFIGURATION_EVENT_FILTERCHANGED,
        SI_PORTAL_CONFIGURATION_EVENT_SUCCEED
    }
}
