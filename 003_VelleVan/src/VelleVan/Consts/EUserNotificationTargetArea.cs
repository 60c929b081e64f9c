/*
 * Five areas, numbered 0 to 4; MechanicalArea is the default 0, and None is 4.
 */
namespace VelleVan.Consts
{
    public enum EUserNotificationTargetArea
    {
        MechanicalArea,
        ERTARGET_TOOTH_SELECTOR,
        DockBarTooltip,
        BarArea,
        None
    }
}
