/*
 * Order events run from 0 to 3; INVALIDEVENT is 0, and SI_E_ORDER_EVENT_INVALID is 2.
 */
namespace VelleVan.Consts
{
    public enum SiEPortalOrderEvent
    {
        INVALIDEVENT,
        ORDER_START,
        SI_E_ORDER_EVENT_INVALID,
        SI_E_ORDER_EVENT_ACTIVATEORDER
    }
}
