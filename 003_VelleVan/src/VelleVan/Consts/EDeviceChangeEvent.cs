/*
 * Three events, numbered 0 to 2; WINDOWS_DEVICE_CHANGED is 0, the default.
 */
namespace VelleVan.Consts
{
    public enum EDeviceChangeEvent
    {
        WINDOWS_DEVICE_CHANGED,
        GUI_DEVICE_REGISTERED,
        GUI_DEVICE_UNREGISTERED
    }
}
