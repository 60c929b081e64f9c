/*
 * Seven values numbered 0 to 6; EVERYTHING_OK is the default, and none and NONE differ.
 */
namespace VelleVan.Consts
{
    public enum SiEDisabledDeviceToolTip
    {
        EVERYTHING_OK,
        none,
        NoReasonGiven,
        Notset,
        INVALID_SERIAL_NUMBER,
        NONE,
        Ignore
    }
}
