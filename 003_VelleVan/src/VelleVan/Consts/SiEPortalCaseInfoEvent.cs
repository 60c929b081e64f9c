/*
 * Case-info events are numbered 0 to 7; INVALIDEVENT (0) and SI_E_CASE_INFO_INVALID (4) are
 * separate values and never compare equal.
 */
namespace VelleVan.Consts
{
    public enum SiEPortalCaseInfoEvent
    {
        INVALIDEVENT,
        STRING,
        NOCASEDATA,
        REMOVE,
        SI_E_CASE_INFO_INVALID,
        SI_E_CASE_INFO_EVENT_DELETED,
        SI_E_CASE_INFO_EVENT_NAVIGATE,
        SI_E_CASE_INFO_EVENT_RECEIVED_ORDER
    }
}
