/*
 * Twelve statuses, numbered 0 to 11 in order. EDS_DONTCARE is the default 0, and EDS_OK (2) is a
 * different value from OK (3).
 */
namespace VelleVan.Consts
{
    public enum EGUIAcquireDeviceStatus
    {
        EDS_DONTCARE,
        EDS_FAIL,
        EDS_OK,
        OK,
        NOSTATUS,
        Disconnected,
        EGUIAcqDeviceStatus_NotReady,
        EGUIAcqDeviceStatus_IsNotSupported,
        Available,
        NoChange,
        AcquireDeviceStatusSleepMode_2,
        EXPORT_END
    }
}
