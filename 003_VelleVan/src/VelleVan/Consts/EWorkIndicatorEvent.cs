/*
 * Thirteen events, numbered 0 to 12. Names that look alike are distinct values: START is 0 and
 * Start is 10, STOP is 1 and Stop is 12.
 */
namespace VelleVan.Consts
{
    public enum EWorkIndicatorEvent
    {
        START,
        STOP,
        UPDATEPROGRESS,
        SI_E_WORK_INDICATOR_BEGIN,
        SI_E_WORK_INDICATOR_END,
        SI_E_WORK_INDICATOR_UPDATE,
        ZOOM,
        Hide,
        WORK_INDICATOR_EVENT_STOP,
        Close,
        Start,
        Update,
        Stop
    }
}
