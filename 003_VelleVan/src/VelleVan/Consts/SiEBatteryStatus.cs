/*
 * Five states numbered 0 to 4, and NOT_OK is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEBatteryStatus
    {
        NOT_OK,
        CRITICAL,
        NOT_PRESENT,
        CHARGE_COMPLETE,
        DISCHARGING
    }
}
